using RC.Currency;

namespace RC
{
    /// <summary>
    /// The tournament: the longest run counts, so the level has no finish; limited lives.
    /// </summary>
    public class GameModeTournament : GameModeBase
    {
        public static ChallengeData TourneyData { get; private set; }

        static GameModeTournament()
        {
            TourneyData = new ChallengeData("Tourney", CoreDataLoader.MAX_TOURNAMENT_LIVES, new CurrencyItem(10, CurrencyType.CRYSTALS), 302);
        }

        public GameModeTournament() : base(CoreData.GameModeId.Tournament, false, true, false, TourneyData)
        {
        }
    }
}
