using System;
using System.Collections.Generic;
using System.Text;
using RC.Currency;
using RC.DataItem;
using RC.Level;
using UnityEngine;

namespace RC
{
    /// <summary>
    /// The game's run-time state: game state and mode, the current level, the saved levels and
    /// the profile's counters.
    /// </summary>
    public static class CoreData
    {
        public static GameModeBase gameMode = GameModes.Normal;
        public static LevelParam CurrentLevel;
        public static GameState gameState;

        /// <summary> Coins per crystal of a checkpoint price; also the chance (of 99) of offering the crystals video. </summary>
        public static int COINS_TO_CRYSTAL_COEF = 30;

        /// <summary> The chance (of 99) of offering the refuel video. </summary>
        public static int REFUEL_COEF = 50;

        /// <summary> Saved levels by id. </summary>
        public static Dictionary<int, LevelData> AllLevel = new Dictionary<int, LevelData>();
        public static List<string> CompletedSpecialEvents = new List<string>();

        private static readonly Dictionary<CurrencyType, int> videoViewBonus = new Dictionary<CurrencyType, int>
        {
            { CurrencyType.COINS, 100 }
        };

        /// <summary> The first start of the game on this device, kept in prefs from then on. </summary>
        public static DateTime InstallData
        {
            get
            {
                if (!PlayerPrefs.HasKey("InstallData"))
                    PlayerPrefs.SetString("InstallData", DateTime.UtcNow.Ticks.ToString());
                return new DateTime(Convert.ToInt64(PlayerPrefs.GetString("InstallData")), DateTimeKind.Utc);
            }
        }

        public static bool CurrentLevelIsNull()
        {
            return CurrentLevel == null;
        }

        /// <summary> What a rewarded video at the level's end gives. </summary>
        public static int GetVideoViewBonus(CurrencyType type)
        {
            return videoViewBonus[type];
        }

        /// <summary> True while the named special event runs. </summary>
        public static bool EventActive(string eventName)
        {
            SpecialEventItem item = CoreDataShop.Xmas2016EventItem;
            return item.Name == eventName && item.IsActive;
        }

        /// <summary>
        /// The rover builder: 5 rows of 10 cells; an empty cell is saved as "0:0".
        /// </summary>
        public static class CarConstructor
        {
            public static PartShortInfo[,] ConstructionZone = new PartShortInfo[5, 10];
            public static bool PreloadedRoverZoneIsClear = true;
            public static PartShortInfo[,] PreloadedRoverZone = new PartShortInfo[5, 10];
            public static bool DailyRoverZoneIsClear = true;

            /// <summary> The rows of ConstructionZone as "partId:prop|" cells, as LoadConstructionZone reads them. </summary>
            public static List<string> GetRoverZoneList()
            {
                var rows = new List<string>();
                for (int row = 0; row < 5; row++)
                {
                    var line = new StringBuilder();
                    for (int i = 0; i < 10; i++)
                    {
                        PartShortInfo cell = ConstructionZone[row, i];
                        line.Append(cell == null ? "0:0" : (int)cell.ObjectType + ":" + cell.RotatePosition).Append('|');
                    }
                    rows.Add(line.ToString());
                }
                return rows;
            }

            /// <summary> One builder cell: a part and its rotation. </summary>
            public class PartShortInfo
            {
                public PartShortInfo(CoreDataShop.PartType type, float rotatePosition)
                {
                    ObjectType = type;
                    RotatePosition = rotatePosition;
                }

                public CoreDataShop.PartType ObjectType;
                public float RotatePosition;
            }
        }

        public enum GameModeId
        {
            Normal, Challenges, Tournament, SpecialEvent
        }

        /// <summary> The game modes; CoreData.gameMode is one of them. </summary>
        public static class GameModes
        {
            public static GameModeNormal Normal = new GameModeNormal();
            public static GameModeChallenges Moon = new GameModeChallenges();
            public static GameModeTournament Tournament = new GameModeTournament();
            public static GameModeSpecialEvent SpecialEvent = new GameModeSpecialEvent();
        }

        public enum GameState
        {
            mainMenu, restart, gameRuning, fuelEmpty, finish, returnToGame, pilotDown, carBuild, roverBuilderMenu, restartFromCheckpoint, criticalAltitude, startGame
        }

        /// <summary> The profile's counters (loaded and saved by CoreDataLoader and CoreDataSaver). </summary>
        public static class MainData
        {
            public static int CountOfRacing;
            public static TimeSpan TotalGameTime;
            public static int CountOfClosingRateMeSplash;
            public static int TotalRaceCount;
            public static int CountOfStartingGame;
            public static DateTime FirstLaunchDate;
            public static int SeqLocationFinish;
            public static int SeqiAP;
            public static int MoneyiAP;
            public static List<string> constructedRoverHashes = new List<string>();
        }
    }
}

namespace RC.Decals { }
