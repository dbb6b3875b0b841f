/*
 * Converts the local player profile to and from a SyncDataPacket for syncing. GetJSonSyncData
 * gathers values from PlayerPrefs and the static game models (CoreData, CoreDataShop,
 * GamePartData, CurrencyManager, ExperienceManager) into one packet. ApplyNewData goes the other
 * way: it runs a fixed sequence of private update and upload steps that overwrite those models,
 * persist them through CoreDataSaver and PlayerPrefs, and finish with the XP merge. ClearSyncData
 * applies a packet built from identity fields alone, then deletes the remaining profile keys and
 * reloads everything from storage. The WithCheck converters are shared by the upload steps; on
 * unparsable input they return a default and log a warning.
 */
using UnityEngine;
using RC.DataItem;
using RC.Currency;
using System.Collections.Generic;
using System.Text;
using System;
using System.Linq;
using RC.RoverPart;
using RC.SDK;
using RC.UI;


namespace RC
{
/// <summary>
/// A stateless static helper. All of its state lives in PlayerPrefs and in the static game models
/// it reads and writes.
/// </summary>
public class CoreDataSync
{
    /// <summary>
    /// Result of isNewVersion: it says where the packet's version stands relative to service_GVer.
    /// New means the packet comes from a higher version than this build, and Old means a lower one.
    /// </summary>
    public enum Version
    {
        New     = -1,  //new sync data
        Current = 0,   //fresh sync data
        Old     = +1   //old sync data
    }

    /// <summary>
    /// Version string sent in every packet. isNewVersion compares it segment by segment, as
    /// integers, with the packet's GVer.
    /// </summary>
    public static string service_GVer
    {
        get { return "1.40"; }
    }

    public static string service_GCUserID
    {
        get { return GameCenterSDK.GetUserID(); }
    }

    public static string service_OldGCUserID
    {
        get { return PlayerPrefs.GetString("OldGCUserID", string.Empty); }
        set { PlayerPrefs.SetString("OldGCUserID", value); }
    }

    public static string service_GCUserName
    {
        get { return GameCenterSDK.GetUserName(); }
    }

    public static string service_DeviceID
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    /// <summary>
    /// PlayerPrefs has no 64-bit type, so the ID is stored as a decimal string. The getter returns
    /// 0 when the key is absent. Convert.ToUInt64 throws if the stored text is not numeric.
    /// </summary>
    public static ulong service_lastSyncID
    {
        get { return Convert.ToUInt64(PlayerPrefs.GetString("lastSyncID", "0")); }
        set { PlayerPrefs.SetString("lastSyncID", value.ToString()); }
    }

    /// <summary>
    /// Opaque sync payload kept between sessions. uploadServiceData replaces it with the value from
    /// each applied packet, and both GetJSonSyncData overloads send it back unchanged.
    /// </summary>
    public static string service_lastSyncData
    {
        get { return PlayerPrefs.GetString("lastSyncData", string.Empty); }
        set { PlayerPrefs.SetString("lastSyncData", value); }
    }

    /// <summary>
    /// GetDeviceLocation builds this value from Application.systemLanguage, so it currently holds
    /// the same text as service_Language.
    /// </summary>
    public static string service_Country
    {
        get { return GetDeviceLocation(); }
    }

    public static string service_Language
    {
        get { return Application.systemLanguage.ToString(); }
    }

    /// <summary>
    /// When the advertising ID is not yet cached, this getter starts an asynchronous request and
    /// returns the device identifier straight away. The callback caches the ID under
    /// "AdvertisingId", so only later calls return the real advertising ID.
    /// </summary>
    public static string service_IDFA
    {
        get
        {
            if (PlayerPrefs.HasKey("AdvertisingId"))
            {
                return PlayerPrefs.GetString("AdvertisingId");
            }
            else
            {
                // The callback runs some time after the getter has returned. A packet built on the
                // first call therefore carries service_DeviceID in this field.
                Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, error) =>
                {
                if (SplashDevMenu.isLogDebugInfo)
                    Debug.Log("advertisingId " + advertisingId + " " + trackingEnabled + " " + error);
                PlayerPrefs.SetString("AdvertisingId", advertisingId);
                });
                return service_DeviceID;
            }
        }
    }

    public static string service_DevicePushToken
    {
        get { return HelpshiftSDK.GetDeviceToken(); }
    }

    /// <summary>
    /// Builds an outgoing packet for the current user. Tutorial flags, garage slot states and the
    /// spin flag default to 0 when their keys are missing. The nested collections come from the
    /// generate helpers below.
    /// </summary>
    public static SyncDataPacket GetJSonSyncData()
    {
        int splashTutorial_1 =  PlayerPrefs.GetInt("splashTutorial_1", 0);
        int splashTutorial_2 =  PlayerPrefs.GetInt("splashTutorial_2", 0);
        int wereGivenSpin    =  PlayerPrefs.GetInt("WereGivenSpin", 0);

        int garageSlotState1 =  PlayerPrefs.GetInt("GarageSlotState1", 0);
        int garageSlotState2 =  PlayerPrefs.GetInt("GarageSlotState2", 0);
        int garageSlotState3 =  PlayerPrefs.GetInt("GarageSlotState3", 0);

        // These challenge status arrays, like TotalCountOfTry, go through new List<int>(...), so
        // the packet holds copies. CompletedSpecialEvents and the purchased-equipment list are
        // passed by reference.
        int[] moonChallengeLevelsStatus = PlayerPrefsX.GetIntArray("MoonChallengeLevelsStatus");
        int[] xmasChallengeLevelsStatus = PlayerPrefsX.GetIntArray("Xmas2016_LevelsStatus");
        
        // Argument order must match the SyncDataPacket constructor, which is positional.
        // TotalGameTime is sent as raw TimeSpan ticks (100 ns units), so one hour becomes
        // 36,000,000,000. updateStat turns the value back into a TimeSpan.
        SyncDataPacket newData = new SyncDataPacket(service_GVer,
                                                    service_GCUserID,
                                                    service_GCUserName,
                                                    service_DeviceID,
                                                    service_Language,
                                                    service_Country,
                                                    service_IDFA,
                                                    service_DevicePushToken,
                                                    service_lastSyncData,
                                                    service_lastSyncID,
                                                    (ulong)CoreData.MainData.TotalGameTime.Ticks,
                                                    splashTutorial_1,
                                                    splashTutorial_2,
                                                    garageSlotState1,
                                                    garageSlotState2,
                                                    garageSlotState3,
                                                    CoreData.MainData.SeqiAP,
                                                    CoreData.MainData.CountOfStartingGame,
                                                    CoreData.MainData.TotalRaceCount,
                                                    CoreData.MainData.MoneyiAP,
                                                    wereGivenSpin,
                                                    CoreDataSocial.Tournament.OldRecord,
                                                    generateAllLevelSyncData(), 
                                                    generateAllPartsSyncData(),
                                                    generateCurrencySyncData(),
                                                    generateAllTrophySyncData(),
                                                    generateAllTrophyTaskSyncData(),
                                                    CoreData.CompletedSpecialEvents,
                                                    generateAllPurchasedItemsData(),
                                                    generateAllViewedItemsData(),
                                                    new List<int>(ChallengeData.TotalCountOfTry),
                                                    new List<int>(moonChallengeLevelsStatus),
                                                    new List<int>(xmasChallengeLevelsStatus),
                                                    ExperienceManager.Level,
                                                    ExperienceManager.Experience,
                                                    ExperienceManager.ExperienceTotal);
        return newData;
    }

    /// <summary>
    /// Builds the same packet as the parameterless overload, except that the caller supplies the
    /// user ID and the user name is the fixed string "Noname" instead of the SDK values.
    /// </summary>
    public static SyncDataPacket GetJSonSyncData(string GCUserID)
    {
        int splashTutorial_1 =  PlayerPrefs.GetInt("splashTutorial_1", 0);
        int splashTutorial_2 =  PlayerPrefs.GetInt("splashTutorial_2", 0);
        int wereGivenSpin    =  PlayerPrefs.GetInt("WereGivenSpin", 0);

        int garageSlotState1 =  PlayerPrefs.GetInt("GarageSlotState1", 0);
        int garageSlotState2 =  PlayerPrefs.GetInt("GarageSlotState2", 0);
        int garageSlotState3 =  PlayerPrefs.GetInt("GarageSlotState3", 0);

        int[] moonChallengeLevelsStatus = PlayerPrefsX.GetIntArray("MoonChallengeLevelsStatus");
        int[] xmasChallengeLevelsStatus = PlayerPrefsX.GetIntArray("Xmas2016_LevelsStatus");
        
        SyncDataPacket newData = new SyncDataPacket(service_GVer,
                                                    GCUserID,
                                                    "Noname",
                                                    service_DeviceID,
                                                    service_Language,
                                                    service_Country,
                                                    service_IDFA,
                                                    service_DevicePushToken,
                                                    service_lastSyncData,
                                                    service_lastSyncID,
                                                    (ulong)CoreData.MainData.TotalGameTime.Ticks,
                                                    splashTutorial_1,
                                                    splashTutorial_2,
                                                    garageSlotState1,
                                                    garageSlotState2,
                                                    garageSlotState3,
                                                    CoreData.MainData.SeqiAP,
                                                    CoreData.MainData.CountOfStartingGame,
                                                    CoreData.MainData.TotalRaceCount,
                                                    CoreData.MainData.MoneyiAP,
                                                    wereGivenSpin,
                                                    CoreDataSocial.Tournament.OldRecord,
                                                    generateAllLevelSyncData(), 
                                                    generateAllPartsSyncData(),
                                                    generateCurrencySyncData(),
                                                    generateAllTrophySyncData(),
                                                    generateAllTrophyTaskSyncData(),
                                                    CoreData.CompletedSpecialEvents,
                                                    generateAllPurchasedItemsData(),
                                                    generateAllViewedItemsData(),
                                                    new List<int>(ChallengeData.TotalCountOfTry),
                                                    new List<int>(moonChallengeLevelsStatus),
                                                    new List<int>(xmasChallengeLevelsStatus),
                                                    ExperienceManager.Level,
                                                    ExperienceManager.Experience,
                                                    ExperienceManager.ExperienceTotal);

        return newData;
    }

    /// <summary>
    /// Overwrites the whole local profile with the packet's contents, one section after another.
    /// Each section method persists its own data. With clearingProfile set, stored currency
    /// balances are wiped before the packet's balances are applied, and the XP merge is skipped.
    /// </summary>
    public static void ApplyNewData(SyncDataPacket syncDataPacket, bool clearingProfile = false)
    {
        // Trophy and trophy-task states are written first. This step also reloads
        // TrophyActivityManager, so the trophy view already reflects the packet while the later
        // sections are applied.
        uploadAllTrophySyncData(ref syncDataPacket);
        updateMoonMissionData(ref syncDataPacket);
        updateStat(ref syncDataPacket);
        updateBaseTutorialSplashes(ref syncDataPacket);
        updateBuyedGarageSlots(ref syncDataPacket);
        uploadAllLevelSyncData(ref syncDataPacket);
        uploadAllPartsSyncData(ref syncDataPacket);
        uploadCurrencySyncData(ref syncDataPacket, clearingProfile);
        uploadCompletedSpecialEvents(ref syncDataPacket);
        uploadListPurchasedEquipmentId(ref syncDataPacket);
        uploadAllViewedItemsData(ref syncDataPacket);
        // The stored sync ID and payload are replaced near the end, once all profile content has
        // been written.
        uploadServiceData(ref syncDataPacket);
        // XP comes last, after every other section has been applied, because uploadUserXPData
        // recalculates experience and compares it with the server value.
        uploadUserXPData(ref syncDataPacket, clearingProfile);
        
        // Logs the coin balance and sync ID as they stand after the apply, so the event records
        // the resulting state.
        SDK.Analytics.Instance.LogEventApplyNewSyncData(service_GCUserID,CurrencyManager.GetCurrency(CurrencyType.COINS).Balance,service_lastSyncID);
    }

    /// <summary>
    /// Resets the profile. It first applies a packet that carries only version, user and device
    /// identity. It then deletes the known PlayerPrefs keys and the per-part, per-trophy and
    /// per-trophy-task keys, resets XP and currency, and reloads all data from the now-empty
    /// storage.
    /// </summary>
    public static void ClearSyncData()
    {
        // This constructor receives identity fields only. Whatever it puts in the profile
        // collections is what ApplyNewData writes over the current profile.
        SyncDataPacket newSyncData = new SyncDataPacket(service_GVer,
            service_GCUserID, service_GCUserName, service_DeviceID);
        
        // The true flag makes uploadCurrencySyncData delete the stored balances and makes
        // uploadUserXPData skip the XP merge.
        ApplyNewData(newSyncData,true);
        // The deletions run after ApplyNewData because its upload steps write level, part and
        // equipment data back into PlayerPrefs. Deleting afterwards removes those entries before
        // LoadAllData runs.
        PlayerPrefs.DeleteKey("ConstructionZone");
        PlayerPrefs.DeleteKey("FirstRover");
        CoreData.CarConstructor.PreloadedRoverZoneIsClear = true;
        PlayerPrefs.DeleteKey("AllLevels");
        PlayerPrefs.DeleteKey("DailyIndex");
        PlayerPrefs.DeleteKey("MoonChallengeLevelsStatus");
        PlayerPrefs.DeleteKey("GarageSlotState1");
        PlayerPrefs.DeleteKey("GarageSlotState2");
        PlayerPrefs.DeleteKey("GarageSlotState3");
        PlayerPrefs.DeleteKey("SeqiAP");
        PlayerPrefs.DeleteKey("MoneyiAP");
        PlayerPrefs.DeleteKey("countOfStartingGame");
        PlayerPrefs.DeleteKey("totalCountOfRace");
        PlayerPrefs.DeleteKey("DailyTotalCountOfTry");
        PlayerPrefs.DeleteKey("ConstructedRovers");
        PlayerPrefs.DeleteKey("SpecialEvents");
        PlayerPrefs.DeleteKey("PurchasedEquipment");
        PlayerPrefs.DeleteKey("WereGivenSpin");
        PlayerPrefs.DeleteKey("MoonChallengeLevelsStatus");
        PlayerPrefs.DeleteKey("OldTournamentRecord");
        PlayerPrefs.DeleteKey("ExperienceCalculated");
        PlayerPrefs.DeleteKey("Level");
        PlayerPrefs.DeleteKey("Experience");
        PlayerPrefs.DeleteKey("ExperienceTotal");
        PlayerPrefs.DeleteKey("SplashLevelUpPrevLevel");


        // Resets the in-memory level and experience. The deleted keys above clear only their
        // stored copies.
        ExperienceManager.ResetExpAndLvl();

        // The keys are copied into a list before the loop. Only PlayerPrefs is changed here;
        // CoreDataShop.AllParts is not modified.
        List<CoreDataShop.PartType> listPartTypes = new List<CoreDataShop.PartType>(CoreDataShop.AllParts.Keys);
        foreach (CoreDataShop.PartType part in listPartTypes)
        {
            PlayerPrefs.DeleteKey("Part_" + (int)part);
            PlayerPrefs.DeleteKey("IsPartViewed_" + (int)part);
            PlayerPrefs.DeleteKey("PropPart_" + (int)part);
        }

        foreach (KeyValuePair<int, TrophyData> pair in CoreDataShop.AllTrophies)
        {
            PlayerPrefs.DeleteKey("Trophy_" + pair.Key);
        }

        foreach (CoreDataShop.TrophyTask task in Enum.GetValues(typeof(CoreDataShop.TrophyTask)))
        {
            PlayerPrefs.DeleteKey("TrophyTask_" + (int)task);
        }

        // Both the stored currency keys and the live balances are cleared, so nothing from the old
        // profile survives into the reload below.
        CurrencyManager.ClearAllCurrency();

        // The loaded pointers are cleared first, so LoadAllData rebuilds every model from the
        // emptied PlayerPrefs instead of keeping the objects it already holds.
        CoreDataLoader.ClearAllLoadedPointer();
        CoreDataLoader.LoadAllData();
        
        // TrophyActivityManager may not exist in the current scene. When it does, it reloads its
        // state from the reset storage.
        if (TrophyActivityManager.Instance != null)
        {
            TrophyActivityManager.Instance.ReloadData();
        }
    }



    /// <summary>
    /// Produces one dictionary per level, keyed by the level ID as a string. uploadAllLevelSyncData
    /// reads these exact key names back, so any rename must be made on both sides.
    /// </summary>
    private static Dictionary<string, object> generateAllLevelSyncData()
    {
        Dictionary<string, object> allLvlData = new Dictionary<string, object>();
        foreach (KeyValuePair<int, LevelData> lvlInfo in CoreData.AllLevel)
        {
            Dictionary<string, object> oneLvlDataDict = new Dictionary<string, object>();
            oneLvlDataDict.Add("LevelId", lvlInfo.Value.LevelId);
            oneLvlDataDict.Add("repmax_RecordMileage", lvlInfo.Value.RecordMileage);
            oneLvlDataDict.Add("repmax_RecordFlightTime", lvlInfo.Value.RecordFlightTime);
            oneLvlDataDict.Add("repmax_UserLevel", lvlInfo.Value.UserLevel);
            // Booleans are written as 0 or 1. ConvertToBoolWithCheck accepts only the strings "1"
            // and "0", so they come back correctly on upload.
            oneLvlDataDict.Add("repmax_Purchased", Convert.ToInt32(lvlInfo.Value.Purchased));
            oneLvlDataDict.Add("repmax_UnlockedKey", Convert.ToInt32(lvlInfo.Value.UnlockedByUserLevel));
            oneLvlDataDict.Add("repold_MaxLenght", lvlInfo.Value.MaxLenght);
            oneLvlDataDict.Add("acc_CountOfTryKey", lvlInfo.Value.CountOfTry);
            oneLvlDataDict.Add("repmax_WasComplete", Convert.ToInt32(lvlInfo.Value.WasComplete));
            oneLvlDataDict.Add("unique_RecordTimePoints", lvlInfo.Value.RecordTimePoint);
            oneLvlDataDict.Add("acc_TotalRaceStarts", lvlInfo.Value.TotalRaceStarts);
            oneLvlDataDict.Add("acc_TotalDeathsByGazoline", lvlInfo.Value.TotalDeathsByGazoline);
            oneLvlDataDict.Add("acc_TotalDeathsByPilotDown", lvlInfo.Value.TotalDeathsByPilotDown);
            oneLvlDataDict.Add("acc_TotalPartsWereBrake", lvlInfo.Value.TotalPartsWereBrake);
            oneLvlDataDict.Add("acc_TotalFinishLevelCount", lvlInfo.Value.TotalFinishLevelCount);
            oneLvlDataDict.Add("acc_TotalCoinsCollected", lvlInfo.Value.TotalCoinsCollected);
            oneLvlDataDict.Add("acc_TotalJerrycansCollected", lvlInfo.Value.TotalJerrycansCollected);
            oneLvlDataDict.Add("acc_TotalFlyTime", lvlInfo.Value.TotalFlyTime);
            oneLvlDataDict.Add("acc_TotalDistanceTravelled", lvlInfo.Value.TotalDistanceTravelled);
            oneLvlDataDict.Add("acc_TotalDeliveredSkullFrame", lvlInfo.Value.TotalDeliveredSkullFrame);
            
            
            // Dictionary.Add throws if two entries in AllLevel share a LevelId, because their
            // string keys would collide.
            allLvlData.Add(lvlInfo.Value.LevelId.ToString(), oneLvlDataDict);
        }
        return allLvlData;
    }

    /// <summary>
    /// Produces an entry for each owned part type, keyed by the part enum's integer value as a
    /// string. Each entry holds the part's count, its level (0 when the part has no level entry)
    /// and its viewed flag.
    /// </summary>
    private static Dictionary<string, object> generateAllPartsSyncData()
    {
        Dictionary<string, object> allPartsData = new Dictionary<string, object>();
        foreach (KeyValuePair<CoreDataShop.PartType, int> partData in GamePartData.UserParts)
        {
            Dictionary<string, object> onePartDataDict = new Dictionary<string, object>();
            
            // The viewed flag is read directly from PlayerPrefs and counts as viewed only when the
            // stored value is exactly 1.
            int isPartViewed = PlayerPrefs.GetInt("IsPartViewed_"+(int)partData.Key, 0);
            onePartDataDict.Add("repmax_count", partData.Value);
            if (GamePartData.PartsLevels.ContainsKey(partData.Key))
                onePartDataDict.Add("repmax_level", GamePartData.PartsLevels[partData.Key]);
            else
                onePartDataDict.Add("repmax_level", 0);

            onePartDataDict.Add("repmax_isViewed", Convert.ToInt32(isPartViewed == 1));

            allPartsData.Add(((int)partData.Key).ToString(), onePartDataDict);
        }
        return allPartsData;
    }

    /// <summary>
    /// Each CurrencyType value becomes a key "acc_" followed by its enum name; COINS, for example,
    /// becomes "acc_COINS". uploadCurrencySyncData removes the prefix and parses the name back.
    /// </summary>
    private static Dictionary<string, object> generateCurrencySyncData()
    {
        Dictionary<string, object> currencyDict = new Dictionary<string, object>();
        foreach (CurrencyType curr in Enum.GetValues(typeof(CurrencyType)))
        {
            currencyDict.Add("acc_" + curr, CurrencyManager.GetCurrency(curr).Balance);
        }
        return currencyDict;
    }

    /// <summary>
    /// Reads each trophy's stored string array, made of "type=value" entries, and keeps only
    /// entries whose type is State and whose state is not none. Trophies with no such entry are
    /// left out of the packet entirely.
    /// </summary>
    private static Dictionary<string, object> generateAllTrophySyncData()
    {
        Dictionary<string, object> allTrophyData = new Dictionary<string, object>();
        foreach (KeyValuePair<int, TrophyData> pair in CoreDataShop.AllTrophies)
        {
            Dictionary<string, object> oneTrophyDataDict = new Dictionary<string, object>();

            // Keys are "Trophy_" plus the trophy ID. That same string is the packet key, and
            // uploadAllTrophySyncData later uses it as the PlayerPrefs key.
            string[] datas = PlayerPrefsX.GetStringArray("Trophy_" + pair.Key);
            foreach (string data in datas)
            {
                // An entry looks like "<State as int>=<state as int>". Convert.ToInt32 throws on
                // text that is not numeric, and an entry without '=' has no vars[1].
                string[] vars = data.Split('=');
                TrophyData.TrophyDataType varType = TrophyData.TrophyDataType.none;
                // Any type number other than State maps to none, so the check below discards that
                // entry.
                switch (Convert.ToInt32(vars[0]))
                {
                    default: varType = TrophyData.TrophyDataType.none; break;
                    case (int)TrophyData.TrophyDataType.State: varType = TrophyData.TrophyDataType.State; break;
                }

                TrophyData.TrophyState varState = TrophyData.TrophyState.none;
                switch (varType)
                {
                    case TrophyData.TrophyDataType.State: varState = (TrophyData.TrophyState)Convert.ToInt32(vars[1]); break;
                }

                // A later State entry in the same array overwrites an earlier one, because both
                // use the same "repmax_keyState" key.
                if (varType != TrophyData.TrophyDataType.none && varState != TrophyData.TrophyState.none)
                {
                    oneTrophyDataDict["repmax_key" + varType] = (int)varState;
                }
            }

            // Nothing is sent for trophies with nothing recorded. On upload, such trophies keep
            // whatever state they had locally.
            if (oneTrophyDataDict.Count > 0)
            {
                allTrophyData.Add("Trophy_" + pair.Key, oneTrophyDataDict);
            }
        }
        return allTrophyData;
    }

    /// <summary>
    /// Works the same way as generateAllTrophySyncData, but over CoreDataShop.AllTrophyTask and the
    /// BaseTrophyTask enums.
    /// </summary>
    private static Dictionary<string, object> generateAllTrophyTaskSyncData()
    {
        Dictionary<string, object> allTrophyData = new Dictionary<string, object>();
        foreach (KeyValuePair<CoreDataShop.TrophyTask, BaseTrophyTask> pair in CoreDataShop.AllTrophyTask)
        {
            Dictionary<string, object> oneTrophyDataDict = new Dictionary<string, object>();

            // These keys use the task enum's integer value, so the packet key and the PlayerPrefs
            // key are the same string, as with trophies.
            string[] datas = PlayerPrefsX.GetStringArray("TrophyTask_" + (int)pair.Key);
            foreach (string data in datas)
            {
                string[] vars = data.Split('=');
                BaseTrophyTask.TrophyTaskDataType varType = BaseTrophyTask.TrophyTaskDataType.none;
                switch (Convert.ToInt32(vars[0]))
                {
                    default: varType = BaseTrophyTask.TrophyTaskDataType.none; break;
                    case (int)BaseTrophyTask.TrophyTaskDataType.State: varType = BaseTrophyTask.TrophyTaskDataType.State; break;
                }

                BaseTrophyTask.TrophyTaskState varState = BaseTrophyTask.TrophyTaskState.none;
                switch (varType)
                {
                    case BaseTrophyTask.TrophyTaskDataType.State: varState = (BaseTrophyTask.TrophyTaskState)Convert.ToInt32(vars[1]); break;
                }

                if (varType != BaseTrophyTask.TrophyTaskDataType.none && varState != BaseTrophyTask.TrophyTaskState.none)
                {
                    oneTrophyDataDict["repmax_key" + varType] = (int)varState;
                }
            }

            if (oneTrophyDataDict.Count > 0)
            {
                allTrophyData.Add("TrophyTask_" + (int)pair.Key, oneTrophyDataDict);
            }
        }
        return allTrophyData;
    }

    /// <summary>
    /// Formats each active equipment pack as "&lt;pack type int&gt;:&lt;equipment id&gt;".
    /// </summary>
    private static List<string> generateAllUseItemsData()
    {
        List<string> allUseEquip = new List<string>();
        foreach (var item in CoreDataShop.ActiveEquipmentPack)
        {
            allUseEquip.Add(((int)item.Key) + ":" + item.Value);
        }
        return allUseEquip;
    }

    /// <summary>
    /// Returns the live CoreDataShop list itself, not a copy, so the packet and the shop share one
    /// list object.
    /// </summary>
    private static List<int> generateAllPurchasedItemsData()
    {
        List<int> allPurchsedEquip = CoreDataShop.ListPurchasedEquipmentId;
        return allPurchsedEquip;
    }

    /// <summary>
    /// Keeps the purchased equipment IDs whose "IsEquipmentViewed_" flag is exactly 1. The result
    /// is always a subset of the purchased list.
    /// </summary>
    private static List<int> generateAllViewedItemsData()
    {
        List<int> allViewedEquip = new List<int>();

        foreach (int eq in CoreDataShop.ListPurchasedEquipmentId)
        {
            int visibility = PlayerPrefs.GetInt("IsEquipmentViewed_"+eq, 0);
            if (visibility == 1)
                allViewedEquip.Add(eq);
        }

        return allViewedEquip;
    }


    //-----------------------------------
    // Apply new data
    //-----------------------------------
    private static Version isNewVersion(string GVer)
    {
        // A packet with an empty version counts as older than this build.
        if (GVer.Equals(String.Empty))
        {
            // Under this rule, any profile without a version string compares as Version.Old.
            return Version.Old;
        }

        // Splits both versions on '.' and compares the segments as integers from left to right;
        // the first difference decides. For local "1.40": "1.41" gives New (40 < 41), "1.4" gives
        // Old (40 > 4), and "1.40.1" gives New because it has an extra segment.
        string[] localVersions  = service_GVer.Split('.');
        string[] syncVersions = GVer.Split('.');
        // The loop covers the longer of the two versions. When one version runs out of segments
        // while all earlier segments were equal, the longer one counts as the higher version.
        int iter = Mathf.Max(localVersions.Length, syncVersions.Length);
        for (int i = 0; i < iter; ++i)
        {
            if (localVersions.Length > i && syncVersions.Length > i)
            {
                int syncV = 0;
                // A sync segment that does not parse, such as "1.4b", makes the packet count as
                // Old. A local segment that does not parse makes it count as New.
                if (!Int32.TryParse(syncVersions[i], out syncV))
                    return Version.Old;

                int localV = 0;
                if (!Int32.TryParse(localVersions[i], out localV))
                    return Version.New;

                if (localV > syncV)
                    return Version.Old;
                else if (localV < syncV)
                    return Version.New;
            }
            else if (syncVersions.Length > i && localVersions.Length == i)
            {
                // The packet has more segments than the local version, for example "1.40.2"
                // against "1.40".
                return Version.New;
            }
            else if (syncVersions.Length == i && localVersions.Length > i)
            {
                // The packet has fewer segments than the local version, for example "1" against
                // "1.40".
                return Version.Old;
            }
        }
        // Every segment matched and both versions have the same number of segments.
        return Version.Current;
    }

    /// <summary>
    /// Applies daily, moon and Xmas challenge data from the packet and builds a single diagnostic
    /// log line describing which parts were null or empty. Absent moon or Xmas status lists are
    /// passed to the loaders as null.
    /// </summary>
    private static void updateMoonMissionData(ref SyncDataPacket syncDataPacket)
    {
        if (SplashDevMenu.isLogDebugInfo)
            Debug.Log("CoreDataSync.updateMoonMissionData (217d11)"); 
        ChallengeData.ChallengeStatus[] currentMoonLevelStatus = null;
        ChallengeData.ChallengeStatus[] currentXmasLevelStatus = null;

        // The version comparison is only appended to the log string here and does not affect what
        // gets applied.
        Version versionOfProfile = isNewVersion(syncDataPacket.GVer);
        List<int> dailyIndex = syncDataPacket.DailyIndex;
        StringBuilder sb = new StringBuilder();
        sb.Append("(85ecf7) updateMoonMissionData versionOfProfile : Version.").Append(versionOfProfile.ToString());
        // When DailyIndex is null or empty, the stored "DailyIndex" key is left as it was.
        if (dailyIndex == null)
        { 
            sb.Append(", dailyIndex : null");
        }
        else if (dailyIndex.Count == 0)
        {
            sb.Append(", dailyIndex.Count : 0");
        }
        else
        { 
            sb.Append(", dailyIndex.Count : " + dailyIndex.Count);
            // The stored value is the number of entries in the packet's list, not any of their
            // values.
            PlayerPrefs.SetInt("DailyIndex", dailyIndex.Count);
        }

        if (syncDataPacket.MoonLevelStatus == null)
        {
            sb.Append(", syncDataPacket.MoonLevelStatus : null");
        }
        else if (syncDataPacket.MoonLevelStatus.Count == 0)
        {
            sb.Append(", syncDataPacket.MoonLevelStatus.Count : 0");
        }
        else
        {
            sb.Append(", syncDataPacket.MoonLevelStatus.Count : " + syncDataPacket.MoonLevelStatus.Count);
            // The packet's int codes are cast straight to ChallengeStatus, with no range check.
            currentMoonLevelStatus = new ChallengeData.ChallengeStatus[syncDataPacket.MoonLevelStatus.Count];
            for (int i = 0; i < syncDataPacket.MoonLevelStatus.Count; ++i)
            {
                currentMoonLevelStatus[i] = (ChallengeData.ChallengeStatus)syncDataPacket.MoonLevelStatus[i];
            }
        }

        if (syncDataPacket.XmasLevelStatus == null)
        {
            sb.Append(", syncDataPacket.XmasLevelStatus : null");
        }
        else if (syncDataPacket.XmasLevelStatus.Count == 0)
        {
            sb.Append(", syncDataPacket.XmasLevelStatus.Count : 0");
        }
        else
        {
            sb.Append(", syncDataPacket.XmasLevelStatus.Count : " + syncDataPacket.XmasLevelStatus.Count);
            currentXmasLevelStatus = new ChallengeData.ChallengeStatus[syncDataPacket.XmasLevelStatus.Count];
            for (int i = 0; i < syncDataPacket.XmasLevelStatus.Count; ++i)
            {
                currentXmasLevelStatus[i] = (ChallengeData.ChallengeStatus)syncDataPacket.XmasLevelStatus[i];
            }
        }
        // Receives null when the packet has no Xmas statuses.
        CoreDataLoader.ApplyXmasLevels(currentXmasLevelStatus);
        if (syncDataPacket.DailyTotalCountOfTry == null)
        {
            sb.Append(", syncDataPacket.DailyTotalCountOfTry : null");
        }
        else
        {
            sb.Append(", syncDataPacket.DailyTotalCountOfTry.Count : " + syncDataPacket.DailyTotalCountOfTry.Count);
            // ToArray makes a fresh array, so the challenge data does not share storage with the
            // packet.
            ChallengeData.TotalCountOfTry = syncDataPacket.DailyTotalCountOfTry.ToArray();
            // Forces the array to the current challenge level count. A longer list is truncated,
            // and a shorter one is padded with zeros: three entries with CountOfLevels 5 gives [a,
            // b, c, 0, 0].
            Array.Resize(ref ChallengeData.TotalCountOfTry, GameModeChallenges.CountOfLevels);
        }

        if (SplashDevMenu.isLogDebugInfo)
            Debug.Log("CoreDataSync.updateMoonMissionData : " + sb.ToString());
        
        // The moon statuses are applied after the log line is written, and the try counts are
        // persisted only after both Xmas and moon levels are applied.
        CoreDataLoader.ApplyMoonLevels(currentMoonLevelStatus);
        CoreDataSaver.SaveMoonMissionsTotalCountOfTry();
    }

    /// <summary>
    /// Replaces the local counters with the packet's values. They are not added together or
    /// compared.
    /// </summary>
    private static void updateStat(ref SyncDataPacket syncDataPacket)
    {
        CoreData.MainData.SeqiAP                = syncDataPacket.SeqiAP;
        CoreData.MainData.CountOfStartingGame   = syncDataPacket.CountOfStartingGame;
        CoreData.MainData.TotalRaceCount        = syncDataPacket.TotalRaceCount;
        // Reverses the ulong tick cast made in GetJSonSyncData.
        CoreData.MainData.TotalGameTime         = new TimeSpan((long) syncDataPacket.TotalGameTime);
        CoreData.MainData.MoneyiAP              = syncDataPacket.MoneyiAPCount;
        CoreDataSocial.Tournament.OldRecord     = syncDataPacket.OldTournamentRecord;

        // Only a value of 1 marks the spin as given. Any other value deletes the key, and the
        // reader's default of 0 then applies.
        if (syncDataPacket.WereGivenSpin == 1)
            PlayerPrefs.SetInt("WereGivenSpin", 1);
        else
            PlayerPrefs.DeleteKey("WereGivenSpin");

    }



    /// <summary>
    /// Each tutorial splash flag is set only when the packet has exactly 1. Otherwise the key is
    /// deleted, so it reads as unseen.
    /// </summary>
    private static void updateBaseTutorialSplashes(ref SyncDataPacket syncDataPacket)
    {
        if (syncDataPacket.Tutorial1 == 1)
            PlayerPrefs.SetInt("splashTutorial_1", 1);
        else
            PlayerPrefs.DeleteKey("splashTutorial_1");

        if (syncDataPacket.Tutorial2 == 1)
            PlayerPrefs.SetInt("splashTutorial_2", 1);
        else
            PlayerPrefs.DeleteKey("splashTutorial_2");
    }


    /// <summary>
    /// A null value becomes an empty string, which fails to parse, so the result is 0 and a warning
    /// is logged.
    /// </summary>
    public static UInt64 ConvertToUInt64WithCheck(object value)
    {
        string strValue = (value != null) ? value.ToString() : string.Empty;
        return ConvertToUInt64WithCheck(strValue);
    }

    /// <summary>
    /// Returns the parsed value, or 0 with a warning. Negative or non-numeric input gives 0.
    /// </summary>
    public static UInt64 ConvertToUInt64WithCheck(string value)
    {
        UInt64 convertedValue = 0;
        if (UInt64.TryParse(value, out convertedValue))
            return convertedValue;
        else
            Debug.LogWarning("CoreDataSync.ConvertToUInt64WithCheck : Value: "+value+" not converted to UInt64");
        return convertedValue;
    }

    public static Int32 ConvertToInt32WithCheck(object value)
    {
        string strValue = (value != null) ? value.ToString() : string.Empty;
        return ConvertToInt32WithCheck(strValue);
    }

    /// <summary>
    /// Returns 0 and logs a warning on failure. Values outside Int32, or text such as "1.5", fail
    /// the parse.
    /// </summary>
    public static Int32 ConvertToInt32WithCheck(string value)
    {
        Int32 convertedValue = 0;
        if (Int32.TryParse(value, out convertedValue))
            return convertedValue;
        else
            Debug.LogWarning("CoreDataSync.ConvertToUInt32WithCheck : Value: "+value + " not converted to Int32");
        return convertedValue;
    }

    public static bool ConvertToBoolWithCheck(object value)
    {
        string strValue = (value != null) ? value.ToString() : string.Empty;
        return ConvertToBoolWithCheck(strValue);
    }

    /// <summary>
    /// Only the exact strings "1" and "0" are accepted. "True", "true" or "2" give false and log a
    /// warning.
    /// </summary>
    public static bool ConvertToBoolWithCheck(string value)
    {
        if (value.Equals("1"))
            return true;
        else if (value.Equals("0"))
            return false;

        Debug.LogWarning("CoreDataSync.ConvertToBoolWithCheck : Value: "+value + " not converted to bool");
        return false;
    }

    public static double ConvertToDoubleWithCheck(object value)
    {
        string strValue = (value != null) ? value.ToString() : string.Empty;
        return ConvertToDoubleWithCheck(strValue);
    }

    /// <summary>
    /// Double.TryParse without a culture argument uses the current culture's number format.
    /// </summary>
    public static double ConvertToDoubleWithCheck(string value)
    {
        double convertedValue = 0.0;
        if (Double.TryParse(value, out convertedValue))
            return convertedValue;
        else
        {
            Debug.LogWarning("CoreDataSync.ConvertToDoubleWithCheck : Value: "+value + " not converted to double");
        }
        return convertedValue;
    }

    public static float ConvertToFloatWithCheck(object value)
    {
        string strValue = (value != null) ? value.ToString() : string.Empty;
        return ConvertToFloatWithCheck(strValue);
    }

    public static float ConvertToFloatWithCheck(string value)
    {
        float convertedValue = 0f;
        if (Single.TryParse(value, out convertedValue))
            return convertedValue;
        else
            Debug.LogWarning("CoreDataSync.ConvertToFloatWithCheck : Value: "+value + " not converted to float");
        return convertedValue;
    }

    /// <summary>
    /// Never fails: null becomes an empty string, and any other value becomes its ToString result.
    /// </summary>
    public static string ConvertToStringWithCheck(object value)
    {
        string strValue = (value != null) ? value.ToString() : string.Empty;
        return strValue;
    }

    public static string GetDeviceIDFA()
    {
        string deviceIDFA = string.Empty;
        if (SplashDevMenu.isLogDebugInfo)
            Debug.Log("CoreDataSync.GetDeviceIDFA : DeviceIDFA: "+deviceIDFA);
        return deviceIDFA;
    }

    /// <summary>
    /// The value is taken from the system language setting.
    /// </summary>
    public static string GetDeviceLocation()
    {
        string deviceLocation = string.Empty;
        deviceLocation = Application.systemLanguage.ToString();
        if (SplashDevMenu.isLogDebugInfo)
            Debug.Log("CoreDataSync.GetDeviceLocation : DeviceLocation: "+ deviceLocation);
        return deviceLocation;
    }

    /// <summary>
    /// Logs the key lookup when debug logging is on. The ref parameter is only read; the dictionary
    /// is not changed.
    /// </summary>
    public static bool KeyWasExist(ref Dictionary<string, object> data, string key)
    {
        bool wasExist = data.ContainsKey(key);
        if (SplashDevMenu.isLogDebugInfo)
            Debug.Log("CoreDataSync.KeyWasExist : Key: " + key + " contains in dict: " +data + " v: " +wasExist);
        return wasExist;
    }

    /// <summary>
    /// Rebuilds CoreData.AllLevel purely from the packet. Each field missing from a level's
    /// dictionary falls back to a default; values that do not parse also become defaults, with a
    /// warning. Every level is saved individually before a single PlayerPrefs.Save at the end.
    /// </summary>
    private static void uploadAllLevelSyncData(ref SyncDataPacket syncDataPacket)
    {
        Dictionary<string, object> allLvlData = syncDataPacket.AllLevelSyncData;
        // Levels held locally but absent from the packet disappear from AllLevel.
        CoreData.AllLevel.Clear();
        foreach (KeyValuePair<string, object> lvlInfo in allLvlData)
        {
            // A key that is not an integer maps to level 0. If two keys map to the same ID, Add
            // below throws.
            int       levelId   = ConvertToInt32WithCheck(lvlInfo.Key);
            // The cast requires each level entry to be a Dictionary<string, object>; any other
            // type throws InvalidCastException.
            Dictionary<string, object> oneLvlData = (Dictionary<string, object>)lvlInfo.Value;
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataSync.UploadAllLevelSyncData : LevelID: " + levelId + " data: <"+oneLvlData+">");

            float recordMileage   = !KeyWasExist(ref oneLvlData, "repmax_RecordMileage")   ? 0f : ConvertToFloatWithCheck(oneLvlData["repmax_RecordMileage"]);
            float recordFlightTime= !KeyWasExist(ref oneLvlData, "repmax_RecordFlightTime")? 0f : ConvertToFloatWithCheck(oneLvlData["repmax_RecordFlightTime"]);
            int   userLvlNeeded   = !KeyWasExist(ref oneLvlData, "repmax_UserLevel")       ? 0 : ConvertToInt32WithCheck(oneLvlData["repmax_UserLevel"]);
            // These booleans are false when the key is missing. The && stops evaluation before the
            // dictionary is read.
            bool  purchased       = KeyWasExist(ref oneLvlData, "repmax_Purchased")        && ConvertToBoolWithCheck(oneLvlData["repmax_Purchased"]);
            bool  unlockedByUserLevel = KeyWasExist(ref oneLvlData, "repmax_UnlockedKey")  && ConvertToBoolWithCheck(oneLvlData["repmax_UnlockedKey"]);
            // A missing repold_MaxLenght becomes float.MaxValue, not 0 as with the other numeric
            // fields.
            float maxLenght       = !KeyWasExist(ref oneLvlData, "repold_MaxLenght")       ? float.MaxValue                  : ConvertToFloatWithCheck(oneLvlData["repold_MaxLenght"]);
            int   countOfTry      = !KeyWasExist(ref oneLvlData, "acc_CountOfTryKey")      ? 0 : ConvertToInt32WithCheck(oneLvlData["acc_CountOfTryKey"]);
            bool  complete        = KeyWasExist(ref oneLvlData, "repmax_WasComplete")      && ConvertToBoolWithCheck(oneLvlData["repmax_WasComplete"]);
            
            // Stays an empty list when the key is missing or the value is not an IList.
            List<double> recordTimePoint = new List<double>();
            if (KeyWasExist(ref oneLvlData, "unique_RecordTimePoints"))
            {
                var timePoints = oneLvlData["unique_RecordTimePoints"] as System.Collections.IList;
                if (timePoints != null)
                {
                    // Each element goes through ToString and is then parsed as a double, so both
                    // numbers and numeric strings are accepted. Unparsable items become 0.
                    recordTimePoint = timePoints.Cast<object>().Select(o => ConvertToDoubleWithCheck(o.ToString())).ToList();
                }
                else
                {
                    Debug.LogWarning("CoreDataSync.UploadAllLevelSyncData : recordTimePoint not converted");
                }
            }
            int totalRaceStarts = !KeyWasExist(ref oneLvlData, "acc_TotalRaceStarts")            ? 0 : ConvertToInt32WithCheck(oneLvlData["acc_TotalRaceStarts"]);
            int totalDeathsByGazoline = !KeyWasExist(ref oneLvlData, "acc_TotalDeathsByGazoline")? 0 : ConvertToInt32WithCheck(oneLvlData["acc_TotalDeathsByGazoline"]);
            int totalDeathsByPilotDown = !KeyWasExist(ref oneLvlData, "acc_TotalDeathsByPilotDown")? 0 : ConvertToInt32WithCheck(oneLvlData["acc_TotalDeathsByPilotDown"]);
            int totalPartsWereBrake = !KeyWasExist(ref oneLvlData, "acc_TotalPartsWereBrake")     ? 0 : ConvertToInt32WithCheck(oneLvlData["acc_TotalPartsWereBrake"]);
            int totalFinishLevelCount = !KeyWasExist(ref oneLvlData, "acc_TotalFinishLevelCount") ? 0 : ConvertToInt32WithCheck(oneLvlData["acc_TotalFinishLevelCount"]);
            int totalCoinsCollected = !KeyWasExist(ref oneLvlData, "acc_TotalCoinsCollected")     ? 0 : ConvertToInt32WithCheck(oneLvlData["acc_TotalCoinsCollected"]);
            int totalJerrycansCollected= !KeyWasExist(ref oneLvlData, "acc_TotalJerrycansCollected")? 0 : ConvertToInt32WithCheck(oneLvlData["acc_TotalJerrycansCollected"]);
            float totalFlyTime = !KeyWasExist(ref oneLvlData, "acc_TotalFlyTime")                  ? 0f : ConvertToFloatWithCheck(oneLvlData["acc_TotalFlyTime"]);
            float totalDistanceTravelled = !KeyWasExist(ref oneLvlData, "acc_TotalDistanceTravelled") ? 0f : ConvertToFloatWithCheck(oneLvlData["acc_TotalDistanceTravelled"]);
            int totalDeliveredSkullFrame = !KeyWasExist(ref oneLvlData, "acc_TotalDeliveredSkullFrame") ? 0 : ConvertToInt32WithCheck(oneLvlData["acc_TotalDeliveredSkullFrame"]);
            
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("levelID: " + levelId + " purchased: " + purchased +" recordMileage: " + recordMileage + " recordFlightTime: " + recordFlightTime +" maxLenght: " + maxLenght);

            LevelData levelData = new LevelData(levelId,
                purchased,
                recordMileage,
                recordFlightTime,
                maxLenght,
                userLvlNeeded,
                countOfTry,
                complete,
                recordTimePoint,
                totalRaceStarts,
                totalDeathsByGazoline,
                totalDeathsByPilotDown,
                totalPartsWereBrake,
                totalFinishLevelCount,
                totalCoinsCollected,
                totalJerrycansCollected,
                totalFlyTime,
                totalDistanceTravelled,
                totalDeliveredSkullFrame,
                unlockedByUserLevel);

            CoreData.AllLevel.Add(levelId, levelData);
            CoreDataSaver.SaveLevelByID(levelId);
        }
        // One flush after all levels are saved, rather than one per level.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Clears the owned parts, part levels and new-part flags, then rebuilds all three from the
    /// packet and persists each part. Missing count, level or viewed fields default to 0, which
    /// also marks the part as new.
    /// </summary>
    private static void uploadAllPartsSyncData(ref SyncDataPacket syncDataPacket)
    {
        Dictionary<string, object> allPartsData = syncDataPacket.AllPartsSyncData;
        GamePartData.UserParts.Clear();
        GamePartData.PartsLevels.Clear();
        GamePartData.NewParts.Clear();
        foreach (KeyValuePair<string, object> partInfo in allPartsData)
        {
            // Keys are the part enum's integer value as text, so "3" becomes PartType 3. Text that
            // is not numeric becomes PartType 0.
            CoreDataShop.PartType type = (CoreDataShop.PartType)ConvertToInt32WithCheck(partInfo.Key);
            Dictionary<string, object> partData = (Dictionary<string, object>)partInfo.Value;
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataSync.uploadAllPartsSyncData : partType: " + type + " data: <"+partData+">");

            int count    = !KeyWasExist(ref partData, "repmax_count") ? 0 : ConvertToInt32WithCheck(partData["repmax_count"]);
            int level  = !KeyWasExist(ref partData, "repmax_level") ? 0 : ConvertToInt32WithCheck(partData["repmax_level"]);
            int isViewed = !KeyWasExist(ref partData, "repmax_isViewed") ? 0 : ConvertToInt32WithCheck(partData["repmax_isViewed"]);

            // Different keys can parse to the same type, for example "3" and "03". The ContainsKey
            // guards keep the first entry in memory, while SavePart still runs for every entry.
            if (!GamePartData.UserParts.ContainsKey(type))
                GamePartData.UserParts.Add(type, count);

            if (!GamePartData.PartsLevels.ContainsKey(type))
                GamePartData.PartsLevels.Add(type, level);

            // NewParts holds the inverse of the viewed flag: isViewed 0 marks the part as new.
            if (!GamePartData.NewParts.ContainsKey(type))
                GamePartData.NewParts.Add(type, (isViewed==0));

            // Every part is saved with its count and properties. The viewed flag is only written
            // when it is 1, so a part already marked viewed stays viewed.
            CoreDataSaver.SavePart(type, count);
            CoreDataSaver.SaveProperty(type);
            if (isViewed == 1)
                CoreDataSaver.SaveIsPartNew(type, false);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes each trophy and trophy task in the packet as a one-entry "State=&lt;state&gt;" string
    /// array under its packet key, along with a protection check value. Trophies and tasks not in
    /// the packet keep their stored data. Ends by flushing PlayerPrefs and reloading
    /// TrophyActivityManager.
    /// </summary>
    private static void uploadAllTrophySyncData(ref SyncDataPacket syncDataPacket)
    {
        Dictionary<string, object> allTrophyData = syncDataPacket.TrophySyncData;
        foreach (var trophyInfo in allTrophyData)
        {
            string trophyPrefsKey = trophyInfo.Key;
            Dictionary<string, object> trophyProp = (Dictionary<string, object>)trophyInfo.Value;
            // A missing State key gives state 0.
            TrophyData.TrophyState prop_State = (TrophyData.TrophyState)(!KeyWasExist(ref trophyProp, "repmax_key" + TrophyData.TrophyDataType.State) ? 0 : ConvertToInt32WithCheck(trophyProp["repmax_key" + TrophyData.TrophyDataType.State]));
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataSync.uploadAllTrophySyncData : trophyPrefsKey: " + trophyPrefsKey + " trophyProp: <" + trophyProp.Count + ">");
            // A single State entry replaces the whole stored array, so any other entries under the
            // key are dropped.
            string[] data = new string[1];
            {
                data[0] = ((int)TrophyData.TrophyDataType.State) + "=" + ((int)prop_State);
            }
            PlayerPrefsX.SetStringArray(trophyPrefsKey, data);
            // The check value is written from the same string just stored, so the two stay in
            // step.
            CoreDataProtection.WriteCheckData(trophyPrefsKey, data[0].ToString());
        }

        // Trophy tasks are applied the same way as the trophies above.
        allTrophyData = syncDataPacket.TrophyTaskSyncData;
        foreach (var trophyInfo in allTrophyData)
        {
            string trophyTaskPrefsKey = trophyInfo.Key;
            Dictionary<string, object> trophyTaskProp = (Dictionary<string, object>)trophyInfo.Value;
            BaseTrophyTask.TrophyTaskState prop_State = (BaseTrophyTask.TrophyTaskState)(!KeyWasExist(ref trophyTaskProp, "repmax_key" + BaseTrophyTask.TrophyTaskDataType.State) ? 0 : ConvertToInt32WithCheck(trophyTaskProp["repmax_key" + BaseTrophyTask.TrophyTaskDataType.State]));
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataSync.uploadAllTrophySyncData : trophyTaskPrefsKey: " + trophyTaskPrefsKey + " trophyTaskProp: <" + trophyTaskProp.Count + ">");
            string[] data = new string[1];
            {
                data[0] = ((int)BaseTrophyTask.TrophyTaskDataType.State) + "=" + ((int)prop_State);
            }
            PlayerPrefsX.SetStringArray(trophyTaskPrefsKey, data);
            CoreDataProtection.WriteCheckData(trophyTaskPrefsKey, data[0].ToString());
        }

        PlayerPrefs.Save();

        // The reload runs after PlayerPrefs.Save, so the manager reads the newly written states.
        if (TrophyActivityManager.Instance != null)
        {
            TrophyActivityManager.Instance.ReloadData();
        }
    }

    /// <summary>
    /// Sets a balance for each "acc_&lt;name&gt;" entry in the packet. A name that does not match a
    /// CurrencyType is logged and skipped, and the remaining currencies are still applied.
    /// </summary>
    private static void uploadCurrencySyncData(ref SyncDataPacket syncDataPacket, bool forceClean = false)
    {
        Dictionary<string, object> currencyDict = syncDataPacket.CurrencySyncData;

        // Without forceClean, currencies absent from the packet keep their stored balance. With
        // it, their "Currency_" keys are deleted first.
        if (forceClean)
        {
            foreach (CurrencyType curr in Enum.GetValues(typeof(CurrencyType)))
            {
                PlayerPrefs.DeleteKey("Currency_" + curr);
            }
        }

        foreach (KeyValuePair<string, object> currency in currencyDict)
        {
            // Replace removes every "acc_" in the key, so "acc_COINS" becomes "COINS".
            string currencyKey = currency.Key.Replace("acc_", string.Empty);
            try
            {
                // Parsing ignores case, so "coins" matches COINS. An unknown name throws
                // ArgumentException, which the catch below handles.
                CurrencyType curr = (CurrencyType)Enum.Parse(typeof(CurrencyType), currencyKey, true);
                int balance  = ConvertToInt32WithCheck(currency.Value);
                CurrencyManager.SetMoney(balance, curr);
                PlayerPrefs.Save();
                if (SplashDevMenu.isLogDebugInfo)
                    Debug.Log("CoreDataSync.uploadAllUseItemsData : equip: " + currency);
            }
            catch(Exception ex)
            {
                // Only this currency is skipped. The loop carries on with the rest.
                Debug.LogError("CoreDataSync.uploadCurrencySyncData : Currency "+currency.Key+" not set;"+ex.Message);
            }
        }
    }

    /// <summary>
    /// Clears the completed-event set, then records each event name from the packet through
    /// CoreDataSaver.
    /// </summary>
    private static void uploadCompletedSpecialEvents(ref SyncDataPacket syncDataPacket)
    {
        CoreData.CompletedSpecialEvents.Clear();
        List<string> completedEvents = syncDataPacket.CompletedSpecialEvents;
        foreach (String strEvent in completedEvents)
        {
            CoreDataSaver.SetCompletedEvent(strEvent);
        }
    }

    /// <summary>
    /// Garage slots can only become owned here. A slot already owned locally stays owned even if
    /// the packet shows it as not bought.
    /// </summary>
    private static void updateBuyedGarageSlots(ref SyncDataPacket syncDataPacket)
    {
        if (syncDataPacket.GarageBuyed1 > 0 && PlayerPrefs.GetInt("GarageSlotState1", 0) == 0)
        {
            PlayerPrefs.SetInt("GarageSlotState1", 1);
        }
        if (syncDataPacket.GarageBuyed2 > 0 && PlayerPrefs.GetInt("GarageSlotState2", 0) == 0)
        {
            PlayerPrefs.SetInt("GarageSlotState2", 1);
        }
        if (syncDataPacket.GarageBuyed3 > 0 && PlayerPrefs.GetInt("GarageSlotState3", 0) == 0)
        {
            PlayerPrefs.SetInt("GarageSlotState3", 1);
        }
    }

    /// <summary>
    /// Replaces the purchased equipment list with the packet's list, drops active packs whose
    /// equipped item is no longer purchased, refills the defaults and then saves both lists.
    /// </summary>
    private static void uploadListPurchasedEquipmentId(ref SyncDataPacket syncDataPacket)
    {
        // The shop now holds the packet's own list object; it is assigned, not copied.
        CoreDataShop.ListPurchasedEquipmentId = syncDataPacket.AllPurchasedItemsData;

        // Keys are collected first and removed in a second loop, because removing from a
        // Dictionary while enumerating it throws InvalidOperationException.
        List<CoreDataShop.EquipmentPackType> removePackTypeKeys = new List<CoreDataShop.EquipmentPackType>();
        foreach (var eq in CoreDataShop.ActiveEquipmentPack)
        {
            if (!CoreDataShop.ListPurchasedEquipmentId.Contains(eq.Value) && !removePackTypeKeys.Contains(eq.Key))
                removePackTypeKeys.Add(eq.Key);
        }
        foreach (var eq in removePackTypeKeys)
        {
            if (CoreDataShop.ActiveEquipmentPack.ContainsKey(eq))
                CoreDataShop.ActiveEquipmentPack.Remove(eq);
        }
        removePackTypeKeys.Clear();

        // Runs after the removal, so default equipment can take the place of the packs just
        // removed.
        CoreDataLoader.LoadDefaultEquipment();

        CoreDataSaver.SavePurchasedEquipment();
        CoreDataSaver.SaveUseEquipment();

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Marks each listed equipment item as not new. Items not in the list keep their stored viewed
    /// flag.
    /// </summary>
    private static void uploadAllViewedItemsData(ref SyncDataPacket syncDataPacket)
    {
        List<int> allViewedEquip = syncDataPacket.AllViewedItemsData;
        foreach (int eq in allViewedEquip)
        {
            CoreDataSaver.SaveIsEquipmentNew(eq, false);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stores the server's sync ID and payload, which the next GetJSonSyncData call sends back.
    /// </summary>
    private static void uploadServiceData(ref SyncDataPacket syncDataPacket)
    {
        service_lastSyncID   = syncDataPacket.LastSyncId;
        service_lastSyncData = syncDataPacket.LastSyncData;
        
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deletes the stored level and XP keys. Unless forceClean is set, it then keeps whichever is
    /// higher: XP recalculated from local data, or the server's total XP.
    /// </summary>
    private static void uploadUserXPData(ref SyncDataPacket syncDataPacket, bool forceClean = false)
    {
        PlayerPrefs.DeleteKey("Level");
        PlayerPrefs.DeleteKey("Experience");
        PlayerPrefs.DeleteKey("ExperienceTotal");
        PlayerPrefs.DeleteKey("SplashLevelUpPrevLevel");

        // With forceClean only the deletion happens. ClearSyncData then resets XP itself.
        if (!forceClean)
        {
            int calculatedXP = ExperiencyByContentConvertor.CalculateXPByData();

            int xpFromServer = syncDataPacket.UserExperienceTotal;

            // The reset happens after CalculateXPByData has run, so it does not change the
            // calculated figure compared below.
            ExperienceManager.ResetExpAndLvl();

            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataSync.uploadUserXPData : calculatedXP " + calculatedXP + " xpFromServer " + xpFromServer);

            // Ties go to the server branch: the server's level and XP are restored as they are.
            if (calculatedXP > xpFromServer)
            {
                ExperienceManager.AddExperienceForOldUsers(new ExperienceItem(calculatedXP), "merge_profile");
				
				// Both branches record the server's total under "ExperienceCalculated", even when
				// the higher calculated XP is the one applied.
				PlayerPrefs.SetInt("ExperienceCalculated", syncDataPacket.UserExperienceTotal); 
            }
            else
            {
                // The previous-level key for the level-up splash is set to the restored level.
                PlayerPrefs.SetInt("Level", syncDataPacket.UserLevel);
                PlayerPrefs.SetInt("Experience", syncDataPacket.UserExperience);
                PlayerPrefs.SetInt("ExperienceTotal", syncDataPacket.UserExperienceTotal);
                PlayerPrefs.SetInt("SplashLevelUpPrevLevel", syncDataPacket.UserLevel);
				PlayerPrefs.SetInt("ExperienceCalculated", syncDataPacket.UserExperienceTotal);
            }
        }
        // Runs in both the forceClean and the merge path, so the deleted keys are flushed as well.
        PlayerPrefs.Save();
    }
}
}
