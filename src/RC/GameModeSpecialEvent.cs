namespace RC
{
    /// <summary>
    /// The levels of the Xmas 2016 event: preset rovers, statuses saved as "Xmas2016_LevelsStatus".
    /// </summary>
    public class GameModeSpecialEvent : GameModeBase
    {
        public static int[] LEVELS_ID = { 401, 402, 403, 404, 405 };

        public GameModeSpecialEvent() : base(CoreData.GameModeId.SpecialEvent, false, false, true, null)
        {
        }

        public static ChallengeData.ChallengeStatus[] LevelsStatus { get; set; }
    }
}
