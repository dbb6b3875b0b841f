/*
 * Loads saved player progress from PlayerPrefs into the game's shared static stores (CoreData,
 * CoreDataShop, GamePartData, CurrencyManager, the challenge and tournament modes), and reads
 * mission layouts from XML text assets under Resources/Data. LoadAllData is the main entry: it
 * runs the version migration, then calls each loader whose private "loaded" flag is still false,
 * so a second call skips the ones already done. ClearAllLoadedPointer resets most of those flags
 * so the next LoadAllData reads them again. Many keys are checked with
 * CoreDataProtection.CheckData against a value rebuilt from the stored data; on a mismatch the key
 * is deleted and defaults are used. The public mission, trophy and special-event getters read on
 * demand and are not driven by LoadAllData.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

using RC.Currency;
using RC.DataItem;
using RC.DataItem.Purchase;
using RC.RoverPart;
using RC.UI;
using UnityEngine;

namespace RC
{
    public class CoreDataLoader
    {
        /// <summary>
        /// Read by loadCoins as the fallback for the "Coins" key. Because that call only happens
        /// once the key is known to exist, the fallback is not what gets returned there.
        /// </summary>
        public static int coinsStartingBalance = 100;
        /// <summary>
        /// Fallback number of tournament attempts used by loadTournament when "TourneyAttempts" has
        /// never been saved.
        /// </summary>
        public static int MAX_TOURNAMENT_LIVES = 3;

        #region User params

        /// <summary>
        /// Set by LoadParamFromPrefs and cleared by ClearAllLoadedPointer. LoadAllData uses it to
        /// parse the stored config only once per load cycle.
        /// </summary>
        private static bool
            paramFromPrefsLoaded = false;

        /// <summary>
        /// Starts as an empty lambda, so LoadContentFromAsset can call Invoke without a null check
        /// as long as nobody assigns null to it.
        /// </summary>
        public static Action AllAssetWasLoadedAction = () => {};
        public static bool AllAssetWasLoaded = false;

        /// <summary>
        /// The flag is set even when the key is missing, so LoadAllData does not try again until
        /// ClearAllLoadedPointer resets it.
        /// </summary>
        public static void LoadParamFromPrefs()
        {
            if( SplashDevMenu.isLogDebugInfo )
                Debug.Log("CoreDataLoader.LoadParamFromPrefs");
            
            if (PlayerPrefs.HasKey("torralioJsonParam"))
            {
                string json = PlayerPrefs.GetString("torralioJsonParam");
                if( SplashDevMenu.isLogDebugInfo )
                    Debug.Log("CoreDataLoader.LoadParamFromPrefs parsing config from prefs: " + json);

                // The stored JSON goes to the config loader with the second argument true. Any
                // parsing happens there.
                CoreDataConfigLoader.StartParsingConfig(json, true);
                
            }
            paramFromPrefsLoaded = true;
        }
        #endregion

        /// <summary>
        /// Resets the flags of the loaders listed here so the next LoadAllData reads those keys
        /// again. The flags for the Xmas mission, the tournament and the build number are not
        /// reset, so those loaders still run only once unless their flags change elsewhere.
        /// </summary>
        public static void ClearAllLoadedPointer()
        {
            paramFromPrefsLoaded = false;
            
            levelsLoad = false;
            coinsLoaded = false;
            partsLoaded = false;
            loadSoundEffectStateLoaded = false;
            loadSoundMusicStateLoaded = false;
            loadEveryplayRecordingStateLoaded = false;
            equipmentLoaded = false;
            countOfRaceLoaded = false;
            seqLocationFinishLoaded = false;
            seqiAPLoaded = false;
            constructionZoneLoaded = false;
            moonMissionLoaded = false;
            completedEventsLoaded = false;
            gameStopwatchLoaded = false;
            constructedRoverHashesLoaded = false;
        }

        private static bool BuildNumberWasLoaded = false;


        /// <summary>
        /// Runs the five asset loaders in this order. It then invokes the callback before setting
        /// AllAssetWasLoaded, so a subscriber that checks the flag during the callback still sees
        /// false.
        /// </summary>
        public static void LoadContentFromAsset()
        {
            CoreDataAssetLoader.loadEquipmentAsset();
            CoreDataAssetLoader.loadPartsAsset();
            CoreDataAssetLoader.loadTrophyTaskAsset();
            CoreDataAssetLoader.loadTrophyPackAsset();
            CoreDataAssetLoader.loadPlanetConfigAsset();
            
            AllAssetWasLoadedAction.Invoke();
            AllAssetWasLoaded = true;
        }

        /// <summary>
        /// The order of the loader calls is part of the contract. Several loaders write into the
        /// same static stores, and the defaults added by the parts and equipment loaders assume
        /// that the saved values were read first.
        /// </summary>
        public static void LoadAllData()
        {
            var savedVersion = PlayerPrefs.GetString("GVer",string.Empty);
            // Any saved version other than "1.40" zeroes CountOfRacing. When countOfRaceLoaded is
            // still false, loadCountOfRaceAndStarter later in this call overwrites it from
            // "countOfRacing". The reset only lasts when that loader is skipped.
            if (("1.40") != savedVersion)
            {
                CoreData.MainData.CountOfRacing = 0;
            }
            // A missing "GVer" key reads back as the default and lands in the first case with the
            // listed old versions. For those, a player who already has races recorded gets both
            // splash tutorial keys set to 1.
            switch (savedVersion)
            {
                case "":
                case "1.1":
                case "1.2":
                case "1.3":
            {
                if (PlayerPrefs.GetInt("totalCountOfRace") > 0)
                {
                    PlayerPrefs.SetInt("splashTutorial_1", 1);
                    PlayerPrefs.SetInt("splashTutorial_2", 1);
                }
            }
                    break;
            }
            var firstStart = CoreData.InstallData;
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataLoader.LoadAllData : install time:" + firstStart.ToString());
            // The current version is written before the loaders run. An exception thrown by a
            // later loader still leaves the migration above marked as done.
            PlayerPrefs.SetString("GVer", "1.40");
            if (!paramFromPrefsLoaded) LoadParamFromPrefs();
            if(!BuildNumberWasLoaded) LoadBuildNumber();
            if (!levelsLoad) loadAllLevels();
            if (!coinsLoaded) loadCoins();
            if (!partsLoaded) loadUserParts();
            if (!loadSoundEffectStateLoaded) LoadSoundEffectState();
            if (!loadSoundMusicStateLoaded) LoadSoundMusicState();
            if (!loadEveryplayRecordingStateLoaded) LoadEveryplayRecordingState();
            if (!equipmentLoaded) LoadEquipment();
            if (!countOfRaceLoaded) loadCountOfRaceAndStarter();
            if (!seqLocationFinishLoaded) LoadSeqLocationFinish();
            if (!seqiAPLoaded) LoadSeqiAp();
            if (!constructionZoneLoaded) LoadConstructionZone();
            if (!moonMissionLoaded) loadMoonMission();
            if (!xmas2016MissionLoaded) loadXmas2016Mission();
            if (!tournamentLoaded) loadTournament();
            if (!completedEventsLoaded) loadCompletedEvents();
            if (!gameStopwatchLoaded) loadGameStopwatch();
            if (!constructedRoverHashesLoaded) loadConstructedRoverHashes();
            // Not guarded by a flag, so every LoadAllData call checks the starter-pack key again.
            updateStarterPacks();
        }

        private static bool gameStopwatchLoaded = false;
        /// <summary>
        /// Resets TotalGameTime first, so a missing key or a failed parse leaves zero rather than
        /// the value from an earlier load.
        /// </summary>
        private static void loadGameStopwatch()
        {            
            CoreData.MainData.TotalGameTime = new TimeSpan(); //reset to empty
            
            if (PlayerPrefs.HasKey("GameStopwatch"))
            {
                string gsString = PlayerPrefs.GetString("GameStopwatch");
                TimeSpan gsLoaded;
                // TimeSpan.TryParse accepts the format TimeSpan.ToString writes. For example,
                // "01:30:00" loads as ninety minutes.
                if (TimeSpan.TryParse(gsString, out gsLoaded))
                {
                    CoreData.MainData.TotalGameTime = gsLoaded;
                }
                else
                {
                    Debug.LogError(string.Format("CoreDataLoader.loadGameStopWatch : problem of parsing key: ({0})", "GameStopwatch"));
                }
            }
            
            gameStopwatchLoaded = true;
        }

        private static bool countOfRaceLoaded = false;
        /// <summary>
        /// Reads four counters, each defaulting to 0. FirstLaunchDate is only replaced when the key
        /// exists and parses, so otherwise it keeps whatever value CoreData already holds.
        /// </summary>
        private static void loadCountOfRaceAndStarter()
        {
            CoreData.MainData.CountOfRacing = PlayerPrefs.GetInt("countOfRacing", 0);
            CoreData.MainData.CountOfClosingRateMeSplash = PlayerPrefs.GetInt("countOfClosingRateMeSplash", 0);
            CoreData.MainData.TotalRaceCount = PlayerPrefs.GetInt("totalCountOfRace", 0);
            CoreData.MainData.CountOfStartingGame = PlayerPrefs.GetInt("countOfStartingGame", 0);
            
            // The flag is set before the date is parsed. A bad date string does not make
            // LoadAllData read the counters again.
            countOfRaceLoaded = true;
            DateTime date;
            if (PlayerPrefs.HasKey("FirstLaunchDate") && DateTime.TryParse(PlayerPrefs.GetString("FirstLaunchDate"), out date))
            {
                CoreData.MainData.FirstLaunchDate = date;
            }
        }

        private static bool seqLocationFinishLoaded = false;
        public static void LoadSeqLocationFinish()
        {
            CoreData.MainData.SeqLocationFinish = PlayerPrefs.GetInt("seqLocationFinish", 0);
            seqLocationFinishLoaded = true;
        }

        private static bool seqiAPLoaded = false;
        /// <summary>
        /// Reads two independent counters, each defaulting to 0 when the key is absent.
        /// </summary>
        public static void LoadSeqiAp()
        {
            CoreData.MainData.SeqiAP = PlayerPrefs.GetInt("SeqiAP", 0);
            CoreData.MainData.MoneyiAP = PlayerPrefs.GetInt("MoneyiAP", 0);
            seqiAPLoaded = true;
        }

        private static bool levelsLoad = false;
        /// <summary>
        /// When "AllLevels" is absent, CoreData.AllLevel is left as is and the flag is still set.
        /// </summary>
        private static void loadAllLevels()
        {
            if (PlayerPrefs.HasKey("AllLevels"))
            {
                loadAllLevelsFromPrefs();
            }
            levelsLoad = true;
        }

        /// <summary>
        /// "AllLevels" holds the saved level ids. Its protection value is only the array length, so
        /// for five ids the check string is "5". For each id, "Level_&lt;id&gt;" holds a string
        /// array in one of two shapes. Entries without '=' are positional, and their index selects
        /// the field. Entries like "3=7" name their field by the LevelData.DataType number before
        /// the '='. A single try block wraps the whole loop, so one conversion error stops every
        /// level after it.
        /// </summary>
        private static void loadAllLevelsFromPrefs()
        {
            try
            {
                int[] allLevelsTempId = PlayerPrefsX.GetIntArray("AllLevels");
                string strCheckValue = allLevelsTempId.Length.ToString();
                if (!CoreDataProtection.CheckData("AllLevels", strCheckValue))
                {
                    // A failed length check discards the id list and deletes the key, so no level
                    // is loaded this session and the check is not repeated next time.
                    allLevelsTempId = new int[0];
                    PlayerPrefs.DeleteKey("AllLevels");
                }
                foreach (int lvlId in allLevelsTempId)
                {
                    string[] levelData = PlayerPrefsX.GetStringArray("Level_" + lvlId);
                    if (levelData.Length > 7)
                    {
                        // The protection value for a level is built from entries 0, 1, 2, 4 and 7
                        // only, concatenated as stored, so changing which fields are saved means
                        // changing this string and the saver together. Arrays of 7 or fewer
                        // entries skip the check entirely.
                        string levelCheckValue = levelData[0].ToString() + levelData[1].ToString() + 
                                     levelData[2].ToString() + levelData[4].ToString() + levelData[7].ToString();
                        if (!CoreDataProtection.CheckData("Level_" + lvlId, levelCheckValue))
                        {
                            levelData = new string[0];
                            PlayerPrefs.DeleteKey("Level_" + lvlId);
                        }
                    }
                    // i counts every entry in the array, including the keyed ones. Positional
                    // entries are therefore matched by their absolute index.
                    int i = 0;
                    LevelData level = new LevelData
                        (0,false, false);
                    if (PlayerPrefs.HasKey("RecordTimePoints_" + lvlId))
                    {
                        string[] levelTimePoints = PlayerPrefsX.GetStringArray("RecordTimePoints_" + lvlId);
                        foreach (string point in levelTimePoints)
                        {
                            level.RecordTimePoint.Add(Convert.ToDouble(point));
                        }
                    }
                    foreach (string data in levelData)
                    {
                        string[] entryParts = data.Split('=');
                        // String.Split always returns at least one part, so this test means "the
                        // entry contains no '='". Positional indexes past 7 are ignored.
                        if (entryParts.Length > 0 && entryParts.Length < 2)
                        {
                            switch (i)
                            {
                                case 0:
                                    level.LevelId = Convert.ToInt32(entryParts[0]);
                                    break;
                                case 1:
                                    level.RecordMileage = TextFormatter.ConvertStringToFloat(entryParts[0]);
                                    break;
                                case 2:
                                    level.RecordFlightTime = TextFormatter.ConvertStringToFloat(entryParts[0]);
                                    break;
                                case 3:
                                    level.UserLevel = Convert.ToInt32(entryParts[0]);
                                    break;
                                case 4:
                                    level.Purchased = Convert.ToBoolean(entryParts[0]);
                                    break;
                                case 5:
                                    level.MaxLenght = TextFormatter.ConvertStringToFloat(entryParts[0]);
                                    break;
                                case 6:
                                    level.CountOfTry = Convert.ToInt32(entryParts[0]);
                                    break;
                                case 7:
                                    level.WasComplete = Convert.ToBoolean(entryParts[0]);
                                    break;
                            }
                        }
                        else
                        {
                            // Keyed form: for example, an entry "6=12" casts 6 to a DataType and
                            // stores 12 in the matching field. A number with no matching case is
                            // ignored. An entry with more than one '=' still uses only the first
                            // two parts.
                            switch ((LevelData.DataType) Convert.ToInt32(entryParts[0]))
                            {
                                case LevelData.DataType.LevelId:
                                    level.LevelId = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.RecordMileage:
                                    level.RecordMileage = TextFormatter.ConvertStringToFloat(entryParts[1]);
                                    break;
                                case LevelData.DataType.RecordFlightTime:
                                    level.RecordFlightTime = TextFormatter.ConvertStringToFloat(entryParts[1]);
                                    break;
                                case LevelData.DataType.UserLevel:
                                    level.UserLevel = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.Purchased:
                                    level.Purchased = Convert.ToBoolean(entryParts[1]);
                                    break;
                                case LevelData.DataType.MaxLenght:
                                    level.MaxLenght = TextFormatter.ConvertStringToFloat(entryParts[1]);
                                    break;
                                case LevelData.DataType.CountOfTry:
                                    level.CountOfTry = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.WasComplete:
                                    level.WasComplete = Convert.ToBoolean(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalRaceStarts:
                                    level.TotalRaceStarts = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalDeathsByGazoline:
                                    level.TotalDeathsByGazoline = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalDeathsByPilotDown:
                                    level.TotalDeathsByPilotDown = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalPartsWereBrake:
                                    level.TotalPartsWereBrake = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalFinishLevelCount:
                                    level.TotalFinishLevelCount = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalCoinsCollected:
                                    level.TotalCoinsCollected = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalJerrycansCollected:
                                    level.TotalJerrycansCollected = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalFlyTime:
                                    // The total fly time and distance use Convert.ToSingle instead
                                    // of TextFormatter.ConvertStringToFloat like the other float
                                    // fields, so they follow the current culture's decimal
                                    // separator.
                                    level.TotalFlyTime = Convert.ToSingle(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalDistanceTravelled:
                                    level.TotalDistanceTravelled = Convert.ToSingle(entryParts[1]);
                                    break;
                                case LevelData.DataType.TotalDeliveredSkullFrame:
                                    level.TotalDeliveredSkullFrame = Convert.ToInt32(entryParts[1]);
                                    break;
                                case LevelData.DataType.UnlockedByUserLevel:
                                    level.UnlockedByUserLevel = Convert.ToBoolean(entryParts[1]);
                                    break;
                            }
                        }
                        i++;
                    }
                    // A level whose LevelId is already in AllLevel is skipped. The first stored
                    // entry for an id, or an entry already in memory, wins.
                    if (!CoreData.AllLevel.ContainsKey(level.LevelId))
                    {
                        CoreData.AllLevel.Add(level.LevelId, level);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("CoreDataLoader.loadAllLevelsFromPrefs : " + ex.Message);
            }
        }

        private static bool coinsLoaded = false;

        /// <summary>
        /// Moves a legacy "Coins" balance into CurrencyManager and then deletes the key. The move
        /// happens only once per install, and later loads leave the balance to the currency
        /// manager.
        /// </summary>
        private static void loadCoins()
        {
            try
            {
                if (PlayerPrefs.HasKey("Coins"))
                {
                    int coins = PlayerPrefs.GetInt("Coins", coinsStartingBalance);
                    CurrencyManager.SetMoney(coins, CurrencyType.COINS);
                    PlayerPrefs.DeleteKey("Coins");
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("CoreDataLoader.loadCoins : " + ex.Message);
            }
            coinsLoaded = true;
        }

        private static bool partsLoaded = false;

        /// <summary>
        /// Loads parts from the keys currently in CoreDataShop.AllParts, so part types not yet in
        /// that dictionary are not read. Count and "viewed" state are read only for parts missing
        /// from UserParts. The upgrade level is read and passed to CoreDataSaver.SaveProperty for
        /// every part on every load.
        /// </summary>
        private static void loadUserParts()
        {
            var allParts = new List<CoreDataShop.PartType>(CoreDataShop.AllParts.Keys);

            foreach (CoreDataShop.PartType part in allParts)
            {
                try
                {
                    if (!GamePartData.UserParts.ContainsKey(part))
                    {
                        var countOfpartKey = "Part_" + (int) part;
                        int countOfpart = PlayerPrefs.GetInt(countOfpartKey, 0);
                        
                        // The count's protection value is just its decimal text. On a mismatch the
                        // part is treated as not owned and its key is removed.
                        if (!CoreDataProtection.CheckData(countOfpartKey, countOfpart.ToString()))
                        {
                            countOfpart = 0;
                            PlayerPrefs.DeleteKey(countOfpartKey);
                        }

                        GamePartData.UserParts.Add(part, countOfpart);
                        countOfpart = PlayerPrefs.GetInt("IsPartViewed_" + (int) part, 0);
                        // bool not correctly saved as integer so countOfpart is 1 or 0 here
                        GamePartData.NewParts.Add(part, (countOfpart == 0));
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError("CoreDataLoader.loadUserPrefs : Error loading of " + part + " part. Error: " + ex.Message);
                }

                // Kept in a separate try so that a failure loading the count does not stop the
                // upgrade level from being read.
                try
                {
                    var propKey = "PropPart_" + (int) part;
                    int partLevel = PlayerPrefs.GetInt(propKey, 0);
                    
                    if (!CoreDataProtection.CheckData(propKey, partLevel.ToString()))
                    {
                        partLevel = 0;
                        PlayerPrefs.DeleteKey(propKey);
                    }

                    // The upgrade level overwrites any value already in memory, unlike the count
                    // above, which is only filled when missing.
                    if (GamePartData.PartsLevels.ContainsKey(part))
                    {
                        GamePartData.PartsLevels[part] = partLevel;
                    }
                    else
                    {
                        GamePartData.PartsLevels.Add(part, partLevel);
                    }

                    CoreDataSaver.SaveProperty(part);

                }
                catch (Exception ex)
                {
                    Debug.LogError("CoreDataLoader.loadUserPrefs : Error loading of " + part + " upgrade. Error: " + ex.Message);
                }
            }

            // Runs after the saved counts are in, so the starter parts are only granted where
            // nothing, or zero, was saved.
            LoadDefaultParts();
            partsLoaded = true;
            GamePartData.UserPartsWasLoaded();
        }

        public static void LoadDefaultParts()
        {
            addPart(CoreDataShop.PartType.box_base, 1);
            addPart(CoreDataShop.PartType.battery_base, 1);
            addPart(CoreDataShop.PartType.wheel_base, 2);
        }

        /// <summary>
        /// Adds count copies only when the player has none of this part. For example, wheel_base
        /// with a saved count of 0 gives two AddNewPart calls, while a saved count of 1 gives none.
        /// </summary>
        private static void addPart(CoreDataShop.PartType partType, int count)
        {
            if (!GamePartData.UserParts.ContainsKey(partType) || GamePartData.UserParts[partType] == 0)            
            {
                for (int i = 0; i < count; i++)
                {
                    GamePartData.AddNewPart(partType);
                }
            }
        }

        private static bool loadSoundEffectStateLoaded = false;

        public static void LoadSoundEffectState()
        {
            try
            {
                // Effects default to on when the "SoundEffect" key is missing; a stored 0 turns the
                // setting off.
                CoreDataOptions.soundEffectActive = !PlayerPrefs.HasKey("SoundEffect") || Convert.ToBoolean(PlayerPrefs.GetInt("SoundEffect"));
            }
            catch (Exception ex)
            {
                Debug.LogError("CoreDataLoader.loadSoundEffectStateLoaded : " + ex.Message);
            }
            loadSoundEffectStateLoaded = true;
        }

        private static bool loadSoundMusicStateLoaded = false;

        public static void LoadSoundMusicState()
        {

            try
            {
                // Same rule as sound effects: a missing key means on, and any nonzero stored int
                // means on.
                CoreDataOptions.soundMusicActive = !PlayerPrefs.HasKey("SoundMusic") || Convert.ToBoolean(PlayerPrefs.GetInt("SoundMusic"));
            }
            catch (Exception ex)
            {
                Debug.LogError("CoreDataLoader.loadSoundMusicStateLoaded : " + ex.Message);
            }
            loadSoundMusicStateLoaded = true;
        }
        
        private static bool loadEveryplayRecordingStateLoaded = false;

        public static void LoadEveryplayRecordingState()
        {
            loadEveryplayRecordingStateLoaded = true;
        }

        private static bool equipmentLoaded = false;

        public static void LoadEquipment()
        {
            loadEquipFromPrefs();
            
            equipmentLoaded = true;
        }

        /// <summary>
        /// First restores the purchased equipment ids, then the active item per slot, and finally
        /// fills in the default slots. An exception in either block is logged and the next step
        /// still runs.
        /// </summary>
        private static void loadEquipFromPrefs()
        {
            if (PlayerPrefs.HasKey("PurchasedEquipment"))
            {
                try
                {
                    CoreDataShop.ListPurchasedEquipmentId = PlayerPrefsX.GetIntArray("PurchasedEquipment").ToList();
                    // The protection value is the ids' decimal text run together, so [120, 162]
                    // gives "120162".
                    string strCheckValue = string.Empty;
                    foreach (int id in CoreDataShop.ListPurchasedEquipmentId)
                    {
                        strCheckValue += id.ToString();
                    }
                    if (!CoreDataProtection.CheckData("PurchasedEquipment", strCheckValue))
                    {
                        // A mismatch clears the purchased list and deletes the key.
                        // LoadDefaultEquipment then adds the default ids back.
                        CoreDataShop.ListPurchasedEquipmentId = new List<int>();
                        PlayerPrefs.DeleteKey("PurchasedEquipment");
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError("CoreDataLoader.loadEquipFromPrefs : " + ex.Message);
                }
            }

            if (PlayerPrefs.HasKey("UseEquipment"))
            {
                try
                {
                    List<string> activeEquip = PlayerPrefsX.GetStringArray("UseEquipment").ToList();
                    foreach (string item in activeEquip)
                    {
                        // Each active entry has the form "slotType:equipmentId", for example
                        // "2:164". A later entry for the same slot replaces an earlier one, and
                        // entries without exactly one ':' are logged and skipped.
                        string[] data = item.Split(':');
                        if (data.Length == 2)
                        {
                            CoreDataShop.EquipmentPackType type = (CoreDataShop.EquipmentPackType)Convert.ToInt32(data[0]);
                            if (CoreDataShop.ActiveEquipmentPack.ContainsKey(type))
                            {
                                CoreDataShop.ActiveEquipmentPack[type] = Convert.ToInt32(data[1]);
                            }
                            else
                            {
                                CoreDataShop.ActiveEquipmentPack.Add(type, Convert.ToInt32(data[1]));
                            }
                        }
                        else
                        {
                            Debug.LogError("CoreDataLoader.loadEquipFromPrefs : parsing error");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError("CoreDataLoader.loadEquipFromPrefs : " + ex.Message);
                }
            }

            LoadDefaultEquipment();
        }

        /// <summary>
        /// For each of the four slots, assigns the listed id when the slot is empty and makes sure
        /// that same id is in the purchased list. A saved choice is kept, but the default id is
        /// still marked as purchased.
        /// </summary>
        public static void LoadDefaultEquipment()
        {
            if (!CoreDataShop.ActiveEquipmentPack.ContainsKey(CoreDataShop.EquipmentPackType.helmet))
            {
                CoreDataShop.ActiveEquipmentPack.Add(CoreDataShop.EquipmentPackType.helmet, 120);
            }
            if (!CoreDataShop.ListPurchasedEquipmentId.Contains(120))
            {
                CoreDataShop.ListPurchasedEquipmentId.Add(120);
            }
            if (!CoreDataShop.ActiveEquipmentPack.ContainsKey(CoreDataShop.EquipmentPackType.bottom_part))
            {
                CoreDataShop.ActiveEquipmentPack.Add(CoreDataShop.EquipmentPackType.bottom_part, 162);
            }
            if (!CoreDataShop.ListPurchasedEquipmentId.Contains(162))
            {
                CoreDataShop.ListPurchasedEquipmentId.Add(162);
            }
            if (!CoreDataShop.ActiveEquipmentPack.ContainsKey(CoreDataShop.EquipmentPackType.top_part))
            {
                CoreDataShop.ActiveEquipmentPack.Add(CoreDataShop.EquipmentPackType.top_part, 164);
            }
            if (!CoreDataShop.ListPurchasedEquipmentId.Contains(164))
            {
                CoreDataShop.ListPurchasedEquipmentId.Add(164);
            }
            if (!CoreDataShop.ActiveEquipmentPack.ContainsKey(CoreDataShop.EquipmentPackType.cockpit))
            {
                CoreDataShop.ActiveEquipmentPack.Add(CoreDataShop.EquipmentPackType.cockpit, 49);
            }
            if (!CoreDataShop.ListPurchasedEquipmentId.Contains(49))
            {
                CoreDataShop.ListPurchasedEquipmentId.Add(49);
            }
        }

        private static void updateStarterPacks(){

            // When the entry is not an InApplicationPurchaseInfo, the product id falls back to an
            // empty string instead of throwing.
            var starterPack = CoreDataShop.Purchases[CoreDataShop.PurchaseType.STARTER_PACK] as InApplicationPurchaseInfo;
            var productID = starterPack == null ? string.Empty : starterPack.ProductID;

            if (PlayerPrefs.HasKey(productID))
            {
                // The parts and equipment are handed to GamePartData whenever a prefs key named
                // after the product id exists. Because updateStarterPacks runs on every
                // LoadAllData call, repeated handling depends on what ProvidePartsPack does with
                // the false argument.
                GamePartData.ProvidePartsPack(CoreDataShop.PartsForStarterPack, CoreDataShop.EquipmentsForStarterPack, false);
            }

        }

     
        #region load rover
        #region load constructed rovers
        private static bool constructedRoverHashesLoaded = false;
        
       
        private static void loadConstructedRoverHashes()
        {
            // A missing key gives whatever PlayerPrefsX returns for an absent array, and it is
            // turned into a list.
            CoreData.MainData.constructedRoverHashes = PlayerPrefsX.GetStringArray("ConstructedRovers").ToList();
            constructedRoverHashesLoaded = true;
        }
        #endregion

        #region construction zone
        private static bool constructionZoneLoaded = false;

        /// <summary>
        /// Expects at least five row strings, each with ten "partType:rotation" cells separated by
        /// '|'. For example, a cell "4:90" places part type 4 rotated by 90. A shorter row or a
        /// cell without ':' throws, and the exception is not caught, so it also stops the rest of
        /// LoadAllData.
        /// </summary>
        public static void LoadConstructionZone()
        {
            if (!PlayerPrefs.HasKey("ConstructionZone"))
            {
                // Returning early leaves constructionZoneLoaded false, so the next LoadAllData
                // checks the key again.
                return;
            }
            var rowList = PlayerPrefsX.GetStringArray("ConstructionZone").ToList();
            for (int row = 0; row < 5; row++)
            {
                string[] cell = rowList[row].Split('|');
                for (var i = 0; i < 10; i++)
                {
                    CoreDataShop.PartType type = (CoreDataShop.PartType) Convert.ToInt32(cell[i].Split(':')[0]);
                    float rotatePosition = (float) Convert.ToDouble(cell[i].Split(':')[1]);
                    CoreData.CarConstructor.ConstructionZone[row, i] = new CoreData.CarConstructor.PartShortInfo(type, rotatePosition);
                }
            }
            // Marks the zone as holding a loaded rover so the constructor does not treat it as
            // empty.
            CoreData.CarConstructor.PreloadedRoverZoneIsClear = false;
            constructionZoneLoaded = true;
        }

        // to load other slots
        public static void LoadConstructionZone(string slotKey)
        {
            if (!PlayerPrefs.HasKey(slotKey))
            {
                return;
            }
            var rowList = PlayerPrefsX.GetStringArray(slotKey).ToList();
            for (int row = 0; row < 5; row++)
            {
                string[] cell = rowList[row].Split('|');
                for (var i = 0; i < 10; i++)
                {
                    CoreDataShop.PartType type = (CoreDataShop.PartType)Convert.ToInt32(cell[i].Split(':')[0]);
                    float rotatePosition = (float)Convert.ToDouble(cell[i].Split(':')[1]);
                    CoreData.CarConstructor.ConstructionZone[row, i] = new CoreData.CarConstructor.PartShortInfo(type, rotatePosition);
                }
            }
            CoreData.CarConstructor.PreloadedRoverZoneIsClear = false;
            constructionZoneLoaded = true;
        }
        #endregion
        #endregion

        #region Challenge Mode Missions

        private static bool moonMissionLoaded;
        /// <summary>
        /// Rebuilds the moon challenge state. Each level's saved status is run through the
        /// protection check, padded or cut to CountOfLevels, and cleaned up by ApplyMoonLevels.
        /// Then the attempts, the number of lives bought today and the per-level try counts are
        /// restored.
        /// </summary>
        private static void loadMoonMission()
        {
            int[] data = PlayerPrefsX.GetIntArray("MoonChallengeLevelsStatus");
            // The check string is the statuses' integers run together. For example, [2, 2, 1]
            // gives "221".
            string strCheckValue = string.Empty;
            foreach (int lvlStatus in data)
            {
                strCheckValue += lvlStatus.ToString();
            }
            if (!CoreDataProtection.CheckData("MoonChallengeLevelsStatus", strCheckValue))
            {
                // On a mismatch every saved status becomes 0 and the key is deleted. The zeroed
                // array is still passed on, so ApplyMoonLevels turns each entry into whatever
                // getValidValue gives for status 0.
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = 0;
                }
                PlayerPrefs.DeleteKey("MoonChallengeLevelsStatus");
            }
            int count = GameModeChallenges.CountOfLevels;
            var chlStatus = challengeLevelsStatusLoaded(data, count);
            ApplyMoonLevels(chlStatus);

           
            // A player with no saved attempts starts with the mode's MaxAttempts.
            CoreData.GameModes.Moon.ChallengeData.Attempts = PlayerPrefs.GetInt("MoonAttempts",
                CoreData.GameModes.Moon.ChallengeData.MaxAttempts);
            ChallengeData.TodayLiveBoughtCount = PlayerPrefs.GetInt("TodayLiveBoughtCount");
            ChallengeData.TotalCountOfTry = PlayerPrefsX.GetIntArray("DailyTotalCountOfTry");
            // Pads with zeros or cuts the saved try counts to the current level count, so indexing
            // by level stays in range even when the number of levels changes.
            Array.Resize(ref ChallengeData.TotalCountOfTry, GameModeChallenges.CountOfLevels);
            
            moonMissionLoaded = true;
            
        }

        /// <summary>
        /// Starts with every level LOCKED, copies in the given statuses that getValidValue accepts,
        /// and then applies the one-time "DailyIndex" key. Example with five levels, input
        /// [COMPLETED, UNLOCKED, LOCKED] and DailyIndex 4: the result is [COMPLETED, UNLOCKED,
        /// UNLOCKED, UNLOCKED, LOCKED]. Null input leaves everything locked except what DailyIndex
        /// opens.
        /// </summary>
        public static void ApplyMoonLevels(ChallengeData.ChallengeStatus[] otherLevels)
        {
            var resultLevels = new ChallengeData.ChallengeStatus[GameModeChallenges.CountOfLevels];

            //set locked
            for (int i = 0; i < GameModeChallenges.CountOfLevels; i++)
            {
                resultLevels[i] = ChallengeData.ChallengeStatus.LOCKED;
            }
            // set completedLevels
            if (otherLevels != null)
            {
                int toComplete = Mathf.Min(GameModeChallenges.CountOfLevels, otherLevels.Length);
                for (int i = 0; i < toComplete; i++)
                {
                    resultLevels[i] = getValidValue(otherLevels[i]);
                }
            }
            
            //set unlocked
            if (PlayerPrefs.HasKey("DailyIndex"))
            {
                int index = PlayerPrefs.GetInt("DailyIndex", 1);
                Debug.Log("CoreDataLoader.ApplyMoonLevels (8cf320-1) DailyIndex :" + index);
                // The key is deleted as soon as it is read, so the unlock applies only on the
                // first load after it was written.
                PlayerPrefs.DeleteKey("DailyIndex");
                int toUnlock = Mathf.Min(index, GameModeChallenges.CountOfLevels);
                for (int i = 0; i < toUnlock; i++)
                {
                    // Only locked levels are raised to UNLOCKED, so a COMPLETED level inside the
                    // range keeps its status.
                    if (resultLevels[i] == ChallengeData.ChallengeStatus.LOCKED)
                    {
                        resultLevels[i] = ChallengeData.ChallengeStatus.UNLOCKED;                        
                    }
                }
            }
            else
            {
                if(SplashDevMenu.isLogDebugInfo)
                    Debug.Log("CoreDataLoader.ApplyMoonLevels (8cf320-2) DailyIndex not found.");
            }
            CoreData.GameModes.Moon.ChallengeData.LevelsStatus = resultLevels;
        }

        /// <summary>
        /// Keeps only COMPLETED and UNLOCKED. Any other stored number, including values outside the
        /// enum, becomes LOCKED.
        /// </summary>
        private static ChallengeData.ChallengeStatus getValidValue(ChallengeData.ChallengeStatus value)
        {
            if (value == ChallengeData.ChallengeStatus.COMPLETED || value == ChallengeData.ChallengeStatus.UNLOCKED)
                return value;
           return ChallengeData.ChallengeStatus.LOCKED;
        }

     
        // can be obsolete solution, keep it for a while
        public static int CountOfChallengeLevels(string challengePrefix)
        {
            int i = 1;
            for (; (Application.CanStreamedLevelBeLoaded(challengePrefix + i)); i++) { }
            i -= 1;
            return i;
        }
        
        /// <summary>
        /// Makes an array of exactly countOfLevels entries, all LOCKED at first, then casts the
        /// saved ints over the front. Extra saved entries are dropped. There is no range check
        /// here; the Apply methods filter the values with getValidValue.
        /// </summary>
        private static ChallengeData.ChallengeStatus[] challengeLevelsStatusLoaded(int[] allLevelsDataInt, int countOfLevels )
        {
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataLoader.challengeLevelStatusLoaded : Number of  levels is " + countOfLevels);

            ChallengeData.ChallengeStatus[] levelsList = new ChallengeData.ChallengeStatus[countOfLevels];
            for (int i = 0; i < countOfLevels; i++)
            {
                levelsList[i] = ChallengeData.ChallengeStatus.LOCKED;
            }
            if (allLevelsDataInt.Length > 0)
            {
                for (int i = 0; i < Mathf.Min(levelsList.Length, allLevelsDataInt.Length); i++)
                {
                    levelsList[i] = (ChallengeData.ChallengeStatus) allLevelsDataInt[i];
                }
            }
            return levelsList;
        }

        #endregion

        #region Challenge Mode Missions Xmas2016

        private static bool xmas2016MissionLoaded;
        /// <summary>
        /// Unlike the moon mission, these statuses are not passed through CoreDataProtection. The
        /// level count comes from LEVELS_ID instead of a stored value.
        /// </summary>
        private static void loadXmas2016Mission()
        {
            var count = GameModeSpecialEvent.LEVELS_ID.Length;
            var data = PlayerPrefsX.GetIntArray("Xmas2016_LevelsStatus");
            var chlStatus = challengeLevelsStatusLoaded(data, count);

            ApplyXmasLevels(chlStatus);
            xmas2016MissionLoaded = true;

        }

        /// <summary>
        /// Same locking and filtering as ApplyMoonLevels, sized by GameModeSpecialEvent.LEVELS_ID,
        /// but without the "DailyIndex" unlock step.
        /// </summary>
        public static void ApplyXmasLevels(ChallengeData.ChallengeStatus[] otherLevels)
        {
            var count = GameModeSpecialEvent.LEVELS_ID.Length;
            
            var resultLevels = new ChallengeData.ChallengeStatus[count];

            //set locked
            for (int i = 0; i < count; i++)
            {
                resultLevels[i] = ChallengeData.ChallengeStatus.LOCKED;
            }
            // set completedLevels
            if (otherLevels != null)
            {
                int toComplete = Mathf.Min(count, otherLevels.Length);
                for (int i = 0; i < toComplete; i++)
                {
                    resultLevels[i] = getValidValue(otherLevels[i]);
                }
            }
            
         
            GameModeSpecialEvent.LevelsStatus = resultLevels;
        }
        #endregion

        #region Tournament
        private static bool tournamentLoaded;
        private static void loadTournament()
        {
            GameModeTournament.TourneyData.Attempts = PlayerPrefs.GetInt("TourneyAttempts", MAX_TOURNAMENT_LIVES);
            tournamentLoaded = true;
        }
        #endregion

        /// <summary>
        /// When nothing is stored, it returns the current UTC time formatted with the current
        /// culture, so callers parsing it should expect that format.
        /// </summary>
        public static string GetSaveTime()
        {
            return PlayerPrefs.GetString("currentTimeState", DateTime.UtcNow.ToString());
        }


        private static bool completedEventsLoaded = false;
        /// <summary>
        /// The flag is only set when at least one event was read. With no saved events, every
        /// LoadAllData call reads the key again, and CompletedSpecialEvents is not replaced.
        /// </summary>
        private static void loadCompletedEvents()
        {
            var completedEvents = PlayerPrefsX.GetStringArray("SpecialEvents");
            if (completedEvents.Length > 0)
            {
                CoreData.CompletedSpecialEvents = completedEvents.ToList();
                completedEventsLoaded = true;
            }
        }

        /// <summary> method to get the one of the main config -> ResourcePath : Resourtces/Data </summary>
        public static XDocument loadXDoc(string docFileName)
        {
            // This placeholder is always replaced by the result of Resources.Load, or by null if
            // the cast fails.
            var textAsset = new TextAsset();
            try
            {
                textAsset = Resources.Load("Data/" + docFileName) as TextAsset;
            } 
            catch (Exception e)
            {
                Debug.LogWarning("CoreDataLoader.loadXDoc : " + e.Message);
            }
            // On a missing asset it returns an empty XDocument. Its Root is null, so
            // getElementById throws when it is given that document.
            if (textAsset == null)
            {
                Debug.LogWarning("CoreDataLoader.loadXDoc : Can`t load config");
                return new XDocument();
            }
            // XDocument.Parse throws on malformed XML, and this call is outside the try above, so
            // the exception reaches the caller.
            return XDocument.Parse(textAsset.text);
        }

        public static void LoadBuildNumber()
        {
            BuildNumberWasLoaded = true;
        }

        /// <summary>
        /// works for asteroids and halloweenchallenge
        /// </summary>
        private static XElement getElementById(ref XDocument dataTasks, string nameOfContainingTag, int levelId)
        {
            // Scans the direct children of the named container for a matching integer "id"
            // attribute. A child without "id", or a missing container, throws.
            foreach (XElement element in dataTasks.Root.Element(nameOfContainingTag).Elements())
            {
                if (Convert.ToInt32(element.Attribute("id").Value) == levelId)
                {
                    return element;
                }
            }
            // With no matching id, the root's "baseRover" element is returned instead, so callers
            // get a default rover rather than null when the id is unknown.
            return dataTasks.Root.Element("baseRover");
        }

        /// <summary>
        /// for daily rover (is load slower than preloaded), try to find in hashes
        /// </summary>
        private static void loadRoverByString(string zoneShortstring)
        {
            // 5 rows divided by '#', cells of one row divided by '|'
            // in format: partId:prop . partId prop could be more than 10 digits
            List<string> zoneString = zoneShortstring.Split('#').ToList(); 
            for (int row = 0; row < 5; row++)
            {
                // As in LoadConstructionZone, fewer than five '#' rows or ten cells per row
                // throws. Here the cells go into PreloadedRoverZone instead of the player's
                // ConstructionZone.
                var cellLine = zoneString[row].Split('|');
                for (int i = 0; i < 10; i++)
                {
                    CoreDataShop.PartType type = (CoreDataShop.PartType) Convert.ToInt32(cellLine[i].Split(':')[0]);
                    float rotatePosition = (float) Convert.ToDouble(cellLine[i].Split(':')[1]);

                    CoreData.CarConstructor.PreloadedRoverZone[row, i] = new CoreData.CarConstructor.PartShortInfo(type, rotatePosition);
                }
            }
            // Marks the daily rover zone as filled once all fifty cells are set. A failure partway
            // leaves the flag unchanged.
            CoreData.CarConstructor.DailyRoverZoneIsClear = false;
        }

        /// <summary>
        /// Loads the named config, picks the entry for levelId (or the "baseRover" fallback), and
        /// parses its "rover" attribute into PreloadedRoverZone.
        /// </summary>
        private static void loadRover(string nameOfFileConfig, string nameOfContainingTag, int levelId)
        {
            var dataTasks = loadXDoc(nameOfFileConfig);
            XElement taskData = getElementById(ref dataTasks, nameOfContainingTag, levelId);
            // read zone
            string zoneShortstring = taskData.Attribute("rover").Value;
            loadRoverByString(zoneShortstring);
        }



        /// <summary>
        /// for asteroid mission
        /// </summary>
        private static Dictionary<CoreDataShop.PartType, int> loadPartsByString(string zoneShortstring)
        {
            var allParts = new Dictionary<CoreDataShop.PartType, int>();
            // parts divided by '|', each in format: partId:count
            List<string> parts = zoneShortstring.Split('|').ToList();
            foreach (string line in parts)
            {
                // Parsing stops at the first empty segment. For example, "5:2|7:1|" gives {5: 2,
                // 7: 1}, and a trailing '|' is harmless. A part type listed twice makes Add throw.
                if (line.Equals(string.Empty))
                {
                    break;
                }
                var part = line.Split(':');
                CoreDataShop.PartType type = (CoreDataShop.PartType) Convert.ToInt32(part[0]);
                int countOfpart= Convert.ToInt32(part[1]);
                
                allParts.Add(type, countOfpart);
            }

            return allParts;
        }

        /// <summary>
        /// Same lookup as loadRover, but it reads the entry's "parts" attribute and returns the
        /// parsed counts instead of filling a zone.
        /// </summary>
        private static Dictionary<CoreDataShop.PartType, int> loadParts(string nameOfFileConfig, string nameOfContainingTag,
            int levelId)
        {
            var dataTasks = loadXDoc(nameOfFileConfig);
            XElement taskData = getElementById(ref dataTasks, nameOfContainingTag, levelId);
            string zoneShortstring = taskData.Attribute("parts").Value;
            return loadPartsByString(zoneShortstring);
        }




        /// <summary>
        /// Fills PreloadedRoverZone from the "halloweenChallenge" entry with this id, or from the
        /// base rover if none matches.
        /// </summary>
        public static void LoadHalloweenChallengeConfig(int challengeIndex)
        {
            loadRover("HalloweenChallengeConfig", "halloweenChallenge", challengeIndex);
        }

        /// <summary>
        /// Fills PreloadedRoverZone from the "dailyMission" entry with this id, or from the base
        /// rover if none matches.
        /// </summary>
        public static void LoadDailyMission(int dailyMissionIndex)
        {
            loadRover("DailyMissionConfig", "dailyMission", dailyMissionIndex);
        }

        /// <summary>
        /// Returns the part counts for the "asteroidMission" entry with this id, read from the
        /// AsteroidMissionConfig asset each time it is called.
        /// </summary>
        public static Dictionary<CoreDataShop.PartType, int> LoadAsteroidMission(int asteroidMissionIndex, bool isDevMod = false)
        {
            return loadParts("AsteroidMissionConfig", "asteroidMission", asteroidMissionIndex);
        }       

        /// <summary>
        /// Returns DateTime.MinValue when the key is missing. TryParse also sets the result to
        /// MinValue on a failed parse, so callers can treat MinValue as "never joined".
        /// </summary>
        public static DateTime GetLastJoinDateByEventName(string eventName)
        {
            var result = DateTime.MinValue;
            var key = "SpecialEventLastJoinDate_" + eventName;
            if (PlayerPrefs.HasKey(key))
            {
                DateTime.TryParse(PlayerPrefs.GetString(key), out result);
            }
            return result;
        }

        /// <summary>
        /// Each stored loot name becomes a key mapped to true. A name stored twice makes Add throw.
        /// </summary>
        public static Dictionary<string, bool> GetLootsByEventName(string eventName)
        {
            var result = new Dictionary<string, bool>();
            var strLootArray = PlayerPrefsX.GetStringArray("SpecialEvent_" + eventName);
            foreach (var loot in strLootArray)
            {
                result.Add(loot, true);
            }
            return result;
        }

        public static List<string> GetNotifiedSpecialEventsOnStart()
        {
            // Copies the stored event names into a new list. When the key is missing, the list
            // holds whatever PlayerPrefsX returns for an absent array.
            var eventArray = PlayerPrefsX.GetStringArray("SpecialEventsStartNotify");
            var resutlt = new List<string>(eventArray);
            return resutlt;
        }

        /// <summary>
        /// Restores the state of a trophy that is already in CoreDataShop.AllTrophies. Stored
        /// entries have the form "type=value", and only the State type is applied. Only the first
        /// entry is checked for protection; when that check fails, all entries are dropped and the
        /// key is deleted. A trophy with no key is set to NOT_COMPLETE.
        /// </summary>
        public static void GetTrophyData(int trDataId)
        {
            TrophyData trPoolData;
            if (CoreDataShop.AllTrophies.ContainsKey(trDataId))
            {
                trPoolData = CoreDataShop.AllTrophies[trDataId];
            }
            else
            {
                return; //т.е. это новый трофей и для его обработки бесполезно работать с префами
            }
            if (PlayerPrefs.HasKey("Trophy_" + trDataId))
            {
                string key = "Trophy_" + trDataId;
                string[] arrStringTrophy = PlayerPrefsX.GetStringArray(key);

                if (arrStringTrophy.Length > 0)
                {
                    string firstEntry = arrStringTrophy[0];

                    if (!CoreDataProtection.CheckData(key, firstEntry.ToString()))
                    {
                        arrStringTrophy = new string[0];
                        PlayerPrefs.DeleteKey(key);
                    }
                }
                foreach (string entry in arrStringTrophy)
                {
                    // Every entry must contain '=' with a value after it. Otherwise entryParts[1]
                    // throws for the State case, and that exception is not caught here.
                    string[] entryParts = entry.Split('=');
                    TrophyData.TrophyDataType dataTrophyType =
                        (TrophyData.TrophyDataType) Convert.ToInt32(entryParts[0]);
                    switch (dataTrophyType)
                    {
                        case TrophyData.TrophyDataType.State:
                            trPoolData.SetState((TrophyData.TrophyState) Convert.ToInt32(entryParts[1]));
                            break;
                    }
                }
                if (SplashDevMenu.isLogDebugInfo)
                    Debug.Log("CoreDataLoader.GetTrophyData : " + trDataId + " complete.");
            }
            else
            {
                trPoolData.SetState(TrophyData.TrophyState.NOT_COMPLETE);
            }
        }

        /// <summary>
        /// Works the same way as GetTrophyData for trophy tasks: it looks the task up, checks the
        /// first stored entry, applies only the State entries, and falls back to NOT_COMPLETE when
        /// no key exists. The key uses the task's integer value, for example "TrophyTask_12".
        /// </summary>
        public static void GetTrophyTaskData(CoreDataShop.TrophyTask rtTaskID)
        {

            BaseTrophyTask trPoolData;
            if (CoreDataShop.AllTrophyTask.ContainsKey(rtTaskID))
            {
                trPoolData = CoreDataShop.AllTrophyTask[rtTaskID];
            }
            else
            {
                return; //т.е. это новая задача и для его обработки бесполезно работать с префами
            }

            if (PlayerPrefs.HasKey("TrophyTask_" + (int) rtTaskID))
            {
                string key = "TrophyTask_" + (int) rtTaskID;
                string[] arrTrophyTaskData = PlayerPrefsX.GetStringArray(key);

                if (arrTrophyTaskData.Length > 0)
                {
                    string firstEntry = arrTrophyTaskData[0];

                    if (!CoreDataProtection.CheckData(key, firstEntry.ToString()))
                    {
                        arrTrophyTaskData = new string[0];
                        PlayerPrefs.DeleteKey(key);
                    }
                }
                foreach (string entry in arrTrophyTaskData)
                {
                    string[] entryParts = entry.Split('=');
                    BaseTrophyTask.TrophyTaskDataType dataTrophyTaskType =
                        (BaseTrophyTask.TrophyTaskDataType) Convert.ToInt32(entryParts[0]);
                    switch (dataTrophyTaskType)
                    {
                        case BaseTrophyTask.TrophyTaskDataType.State:
                            trPoolData.State =
                                (BaseTrophyTask.TrophyTaskState) Convert.ToInt32(entryParts[1]);
                            break;
                    }
                }
                if (SplashDevMenu.isLogDebugInfo)
                    Debug.Log("CoreDataLoader.GetTrophyTaskData : " + rtTaskID + " complete.");
            }
            else
            {
                trPoolData.State = BaseTrophyTask.TrophyTaskState.NOT_COMPLETE;
            }
        }

        /// <summary>
        /// Returns the trophy tasks saved as not yet shown. The stored ints are unboxed directly to
        /// the enum, and their digits run together form the check value, so [3, 14] is checked as
        /// "314". An empty list skips the check. A mismatch clears the result and deletes the key.
        /// </summary>
        public static List<CoreDataShop.TrophyTask> GetNotShowedTrophyTasks()
        {
            List<CoreDataShop.TrophyTask> result = new List<CoreDataShop.TrophyTask>();

            if (PlayerPrefs.HasKey("TrophiesNotShowedYet"))
            {
                result = PlayerPrefsX.GetIntArray("TrophiesNotShowedYet").Cast<CoreDataShop.TrophyTask>().ToList();
                string strCheckValue = string.Empty;
                foreach (CoreDataShop.TrophyTask id in result)
                {
                    strCheckValue += (int) id;
                }
                if (result.Count > 0 && !CoreDataProtection.CheckData("TrophiesNotShowedYet", strCheckValue))
                {
                    result.Clear();
                    PlayerPrefs.DeleteKey("TrophiesNotShowedYet");
                }
            }
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("CoreDataLoader.GetTrophyTasks : complete.");
            return result;
        }
    }
}
