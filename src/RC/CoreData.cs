using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class CoreData
    {
        public static RC.GameModeBase gameMode;
        public static RC.CurrentLevelData CurrentLevel;
        public static GameState gameState;
        public static int COINS_TO_CRYSTAL_COEF;
        public static DateTime InstallData { get; }
        public static Dictionary<int, RC.DataItem.LevelData> AllLevel;
        public static List<string> CompletedSpecialEvents;
        public static bool CurrentLevelIsNull() { throw new System.NotImplementedException(); }
        public static int REFUEL_COEF;
        public static int GetVideoViewBonus(RC.Currency.CurrencyType type) { throw new System.NotImplementedException(); }
        public static bool EventActive(string eventName) { throw new System.NotImplementedException(); }
        public static class CarConstructor
        {
            public static PartShortInfo[,] ConstructionZone;
            public static bool PreloadedRoverZoneIsClear;
            public static PartShortInfo[,] PreloadedRoverZone;
            public static bool DailyRoverZoneIsClear;
            public static List<string> GetRoverZoneList() { throw new System.NotImplementedException(); }
            public class PartShortInfo
            {
                public PartShortInfo(RC.CoreDataShop.PartType type, float prop) { }
                public RC.CoreDataShop.PartType ObjectType;
                public float RotatePosition;
                public PartShortInfo() { }
            }
        }
        public enum GameModeId
        {
            SpecialEvent
        }
        public static class GameModes
        {
            public static RC.GameModeTournament Tournament;
            public static RC.GameModeChallenges Moon;
        }
        public enum GameState
        {
            mainMenu, restart, gameRuning, fuelEmpty, finish, returnToGame, pilotDown, carBuild, roverBuilderMenu, restartFromCheckpoint, criticalAltitude, startGame
        }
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
            public static List<string> constructedRoverHashes;
        }
    }
}

namespace RC.Decals { }
