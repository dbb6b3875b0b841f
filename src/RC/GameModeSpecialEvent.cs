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

        private static ChallengeData.ChallengeStatus[] levelsStatus;

        /// <summary> The status of each event level; saved at once. </summary>
        public static ChallengeData.ChallengeStatus[] LevelsStatus
        {
            get { return levelsStatus; }
            set
            {
                levelsStatus = value;
                CoreDataSaver.SaveChallengLevels("Xmas2016_LevelsStatus", value);
            }
        }
    }
}
