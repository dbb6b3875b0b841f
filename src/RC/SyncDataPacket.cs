/*
 * Carries the whole synced profile as public fields: identity and device strings, counters, and
 * per-area data as string-keyed dictionaries and lists. The long constructor fills every field
 * except DailyIndex. The short one sets only the four identity strings and gives empty
 * dictionaries and lists for most collections, which makes a blank profile. In that blank packet
 * Language, Country, IDFA and DevicePushToken are null, the counters are 0, and
 * DailyTotalCountOfTry, MoonLevelStatus and XmasLevelStatus are null.
 */
using System.Collections.Generic;

namespace RC
{
    /// <summary>
    /// The whole profile as sent to and received from the sync server (built by CoreDataSync.GetJSonSyncData,
    /// applied by CoreDataSync.ApplyNewData).
    /// </summary>
    public class SyncDataPacket
    {
        /// <summary>
        /// Chains to the identity constructor first, which creates the empty collections; the
        /// assignments below then replace them with the arguments. A null argument here therefore
        /// leaves its field null, not empty.
        /// </summary>
        public SyncDataPacket(string gVer, string gcUserID, string gcUserName, string deviceID, string language, string country, string idfa, string devicePushToken, string lastSyncData, ulong lastSyncId, ulong totalGameTime, int tutorial1, int tutorial2, int garageBuyed1, int garageBuyed2, int garageBuyed3, int seqiAP, int countOfStartingGame, int totalRaceCount, int moneyiAPCount, int wereGivenSpin, int oldTournamentRecord, Dictionary<string, object> allLevelSyncData, Dictionary<string, object> allPartsSyncData, Dictionary<string, object> currencySyncData, Dictionary<string, object> trophySyncData, Dictionary<string, object> trophyTaskSyncData, List<string> completedSpecialEvents, List<int> allPurchasedItemsData, List<int> allViewedItemsData, List<int> dailyTotalCountOfTry, List<int> moonLevelStatus, List<int> xmasLevelStatus, int userLevel, int userExperience, int userExperienceTotal)
            : this(gVer, gcUserID, gcUserName, deviceID)
        {
            Language = language;
            Country = country;
            IDFA = idfa;
            DevicePushToken = devicePushToken;
            LastSyncData = lastSyncData;
            LastSyncId = lastSyncId;
            TotalGameTime = totalGameTime;
            Tutorial1 = tutorial1;
            Tutorial2 = tutorial2;
            GarageBuyed1 = garageBuyed1;
            GarageBuyed2 = garageBuyed2;
            GarageBuyed3 = garageBuyed3;
            SeqiAP = seqiAP;
            CountOfStartingGame = countOfStartingGame;
            TotalRaceCount = totalRaceCount;
            MoneyiAPCount = moneyiAPCount;
            WereGivenSpin = wereGivenSpin;
            OldTournamentRecord = oldTournamentRecord;
            AllLevelSyncData = allLevelSyncData;
            AllPartsSyncData = allPartsSyncData;
            CurrencySyncData = currencySyncData;
            TrophySyncData = trophySyncData;
            TrophyTaskSyncData = trophyTaskSyncData;
            CompletedSpecialEvents = completedSpecialEvents;
            AllPurchasedItemsData = allPurchasedItemsData;
            AllViewedItemsData = allViewedItemsData;
            DailyTotalCountOfTry = dailyTotalCountOfTry;
            MoonLevelStatus = moonLevelStatus;
            XmasLevelStatus = xmasLevelStatus;
            UserLevel = userLevel;
            UserExperience = userExperience;
            UserExperienceTotal = userExperienceTotal;
        }

        /// <summary> A packet with only the identity: an empty profile. </summary>
        public SyncDataPacket(string gVer, string gcUserID, string gcUserName, string deviceID)
        {
            GVer = gVer;
            GCUserID = gcUserID;
            GCUserName = gcUserName;
            DeviceID = deviceID;
            // Empty rather than null. The collections below are likewise created empty, so in a
            // fresh packet the only null lists are the three status lists and DailyIndex.
            LastSyncData = string.Empty;
            AllLevelSyncData = new Dictionary<string, object>();
            AllPartsSyncData = new Dictionary<string, object>();
            CurrencySyncData = new Dictionary<string, object>();
            TrophySyncData = new Dictionary<string, object>();
            TrophyTaskSyncData = new Dictionary<string, object>();
            CompletedSpecialEvents = new List<string>();
            AllPurchasedItemsData = new List<int>();
            AllViewedItemsData = new List<int>();
        }

        public string GVer;
        public string GCUserID;
        public string GCUserName;
        public string DeviceID;
        public string Language;
        public string Country;
        public string IDFA;
        public string DevicePushToken;
        public string LastSyncData;
        /// <summary>
        /// Unsigned, so LastSyncId and TotalGameTime cannot hold a negative value. Both are 0 in an
        /// identity-only packet.
        /// </summary>
        public ulong LastSyncId;
        public ulong TotalGameTime;
        public int Tutorial1;
        public int Tutorial2;
        public int GarageBuyed1;
        public int GarageBuyed2;
        public int GarageBuyed3;
        public int SeqiAP;
        public int CountOfStartingGame;
        public int TotalRaceCount;
        public int MoneyiAPCount;
        public int WereGivenSpin;
        public int OldTournamentRecord;
        /// <summary>
        /// Values are boxed as object, so each entry gets its real type only where it is read.
        /// </summary>
        public Dictionary<string, object> AllLevelSyncData;
        public Dictionary<string, object> AllPartsSyncData;
        public Dictionary<string, object> CurrencySyncData;
        public Dictionary<string, object> TrophySyncData;
        public Dictionary<string, object> TrophyTaskSyncData;
        public List<string> CompletedSpecialEvents;
        public List<int> AllPurchasedItemsData;
        public List<int> AllViewedItemsData;

        /// <summary> Only the server fills it (its count unlocks daily levels); null in a packet built here. </summary>
        public List<int> DailyIndex;
        /// <summary>
        /// The identity constructor does not set this or the next two lists, so they are null in an
        /// empty profile, unlike the lists above.
        /// </summary>
        public List<int> DailyTotalCountOfTry;
        public List<int> MoonLevelStatus;
        public List<int> XmasLevelStatus;
        /// <summary>
        /// UserLevel, UserExperience and UserExperienceTotal stay 0 in an identity-only packet.
        /// </summary>
        public int UserLevel;
        public int UserExperience;
        public int UserExperienceTotal;
    }
}
