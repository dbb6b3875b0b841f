namespace RC
{
    /// <summary>
    /// An amount of experience to grant.
    /// </summary>
    public class ExperienceItem
    {
        public ExperienceItem(int experience)
        {
            Experience = experience;
        }

        public int Experience { get; private set; }
    }
}
