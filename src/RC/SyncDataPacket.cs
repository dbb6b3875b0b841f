using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class SyncDataPacket
    {
        public SyncDataPacket(string gVer, string gcUserID, string gcUserName, string deviceID, string language, string country, string idfa, string devicePushToken, string lastSyncData, ulong lastSyncId, ulong totalGameTime, int tutorial1, int tutorial2, int garageBuyed1, int garageBuyed2, int garageBuyed3, int seqiAP, int countOfStartingGame, int totalRaceCount, int moneyiAPCount, int wereGivenSpin, int oldTournamentRecord, Dictionary<string, object> allLevelSyncData, Dictionary<string, object> allPartsSyncData, Dictionary<string, object> currencySyncData, Dictionary<string, object> trophySyncData, Dictionary<string, object> trophyTaskSyncData, List<string> completedSpecialEvents, List<int> allPurchasedItemsData, List<int> allViewedItemsData, List<int> dailyTotalCountOfTry, List<int> moonLevelStatus, List<int> xmasLevelStatus, int userLevel, int userExperience, int userExperienceTotal) { }
        public SyncDataPacket(string gVer, string gcUserID, string gcUserName, string deviceID) { }
        public string GVer;
        public List<int> DailyIndex;
        public List<int> MoonLevelStatus;
        public List<int> XmasLevelStatus;
        public List<int> DailyTotalCountOfTry;
        public int SeqiAP;
        public int CountOfStartingGame;
        public int TotalRaceCount;
        public ulong TotalGameTime;
        public int MoneyiAPCount;
        public int OldTournamentRecord;
        public int WereGivenSpin;
        public int Tutorial1;
        public int Tutorial2;
        public Dictionary<string, object> AllLevelSyncData;
        public Dictionary<string, object> AllPartsSyncData;
        public Dictionary<string, object> TrophySyncData;
        public Dictionary<string, object> TrophyTaskSyncData;
        public Dictionary<string, object> CurrencySyncData;
        public List<string> CompletedSpecialEvents;
        public int GarageBuyed1;
        public int GarageBuyed2;
        public int GarageBuyed3;
        public List<int> AllPurchasedItemsData;
        public List<int> AllViewedItemsData;
        public ulong LastSyncId;
        public string LastSyncData;
        public int UserExperienceTotal;
        public int UserLevel;
        public int UserExperience;
        public SyncDataPacket() { }
    }
}

