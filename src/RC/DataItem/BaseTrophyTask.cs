namespace RC.DataItem
{
    /// <summary>
    /// One trophy task: its text, the experience it grants and its state (value of CoreDataShop.AllTrophyTask).
    /// </summary>
    public class BaseTrophyTask
    {
        public BaseTrophyTask(CoreDataShop.TrophyTask id, string localizationCodeDescription, ExperienceItem experience)
        {
            ID = id;
            LocalizationCodeDescription = localizationCodeDescription;
            Experience = experience;
            State = TrophyTaskState.NOT_COMPLETE;
        }

        public TrophyTaskState State { get; set; }
        public CoreDataShop.TrophyTask ID { get; private set; }
        public string LocalizationCodeDescription { get; private set; }
        public ExperienceItem Experience { get; private set; }

        /// <summary> The number of a saved task entry ("number=value"). </summary>
        public enum TrophyTaskDataType
        {
            none = 0,
            State = 1
        }

        public enum TrophyTaskState
        {
            none = 0,
            NOT_COMPLETE = 1,
            COMPLETE = 2
        }
    }
}
