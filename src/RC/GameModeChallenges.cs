using System.Linq;
using RC.Currency;

namespace RC
{
    /// <summary>
    /// The moon's daily challenges: preset rovers from DailyMissionConfig, limited attempts.
    /// </summary>
    public class GameModeChallenges : GameModeBase
    {
        private static int countOfLevels = -1;

        public GameModeChallenges() : base(CoreData.GameModeId.Challenges, false, false, true,
            new ChallengeData("Moon", 3, new CurrencyItem(5, CurrencyType.CRYSTALS), 301))
        {
        }

        /// <summary> The number of daily missions in DailyMissionConfig. </summary>
        public static int CountOfLevels
        {
            get
            {
                if (countOfLevels < 0)
                    countOfLevels = CoreDataLoader.loadXDoc("DailyMissionConfig").Root.Element("dailyMission").Elements().Count();
                return countOfLevels;
            }
        }

        public ChallengeData ChallengeData
        {
            get { return (ChallengeData)Data; }
        }
    }
}
