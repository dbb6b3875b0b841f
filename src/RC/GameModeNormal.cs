namespace RC
{
    /// <summary>
    /// The levels of the planets: saved, with the player's own rover, no attempts limit.
    /// </summary>
    public class GameModeNormal : GameModeBase
    {
        public GameModeNormal() : base(CoreData.GameModeId.Normal, true, true, true, null)
        {
        }
    }
}
