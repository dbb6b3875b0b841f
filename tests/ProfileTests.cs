/*
 * Drives the game's profile code end to end: saving and reloading progress, the hash check on
 * stored values, buying with coins or converted crystals, store packs, sync packets and timers.
 * Each test starts with newProfile, which points PlayerPrefs at a new temporary file and clears
 * the static profile state, so no test sees another's data. restart then saves, optionally
 * rewrites the prefs file as text, clears memory and loads everything again from that file. A
 * value that survives restart has therefore come from disk, not from memory. Message-box tests
 * build the box and its serialized fields by hand and press its buttons through simulated clicks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using RC;
using RC.Currency;
using RC.DataItem;
using RC.Level;
using RC.RoverPart;
using RC.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The profile lives in static members, so each test begins with newProfile; xUnit runs the tests
/// of one class one after another, so they never share that state at the same time.
/// </summary>
public class ProfileTests
{
    const CoreDataShop.PartType Turbine = CoreDataShop.PartType.turbine;
    const CoreDataShop.PartType Cabin = CoreDataShop.PartType.cabin;
    /// <summary>
    /// Currency changes made with this reason are used where the test only needs a balance, not a
    /// purchase.
    /// </summary>
    const CurrencyManager.REASON_OF_CHANGE Silent = CurrencyManager.REASON_OF_CHANGE.none;

    /// <summary> A fresh prefs file and a profile as a new process has it, with the content loaded. </summary>
    static string newProfile()
    {
        // Resets the player loop and gives PlayerPrefs a fresh random file under the temp folder.
        Helpers.NewScene();
        RC.SDK.Analytics.InitAnalytics(new GameObject("Analytics").AddComponent<RC.SDK.Analytics>());
        // Leaves the profile unloaded: callers that need saved data call
        // CoreDataLoader.LoadAllData themselves, and some first write raw prefs that that load
        // must read.
        forgetProfile();
        // The path is returned so restart can load the same file again later.
        return PlayerPrefs.Path;
    }

    /// <summary> What a new process starts with: nothing in memory; content loaded from Resources. </summary>
    static void forgetProfile()
    {
        CoreData.AllLevel.Clear();
        CoreData.CompletedSpecialEvents = new List<string>();
        GamePartData.UserParts.Clear();
        GamePartData.NewParts.Clear();
        GamePartData.PartsLevels.Clear();
        CoreDataShop.ListPurchasedEquipmentId = new List<int>();
        CoreDataShop.ActiveEquipmentPack.Clear();
        CurrencyManager.ClearAllCurrency();
        ExperienceManager.ResetExpAndLvl();
        CoreDataLoader.ClearAllLoadedPointer();
        // These private static flags are cleared by name so the next content load runs again as it
        // would in a new process.
        foreach (string flag in new[] { "xmas2016MissionLoaded", "tournamentLoaded" })
            typeof(CoreDataLoader).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        CoreData.gameMode = CoreData.GameModes.Normal;
        // Content is loaded last, after every profile collection is empty.
        CoreDataLoader.LoadContentFromAsset();
    }

    /// <summary> Saves, then starts again on the same prefs file (edited in between if asked). </summary>
    static void restart(string path, Func<string, string> editFile = null)
    {
        // Flushes to disk first, because the edit callback and the reload both work on the file
        // rather than on memory.
        PlayerPrefs.Save();
        if (editFile != null)
            File.WriteAllText(path, editFile(File.ReadAllText(path)));
        // Setting the path again makes PlayerPrefs read the (possibly edited) file.
        PlayerPrefs.Path = path;
        forgetProfile();
        CoreDataLoader.LoadAllData();
    }

    /// <summary>
    /// Current coin balance, as the currency manager reports it after its checks.
    /// </summary>
    static int coins { get { return CurrencyManager.GetCurrency(CurrencyType.COINS).Balance; } }

    static void saveLevel(int id, float mileage)
    {
        // A completed level with three tries; saveLevel(4, 120.5f) gives the record and try count
        // that the first test reads back.
        CoreData.CurrentLevel = new LevelParam { levelID = id, recordMileage = mileage, missionWasComplete = true, countOfTry = 3 };
        CoreData.CurrentLevel.RecordTimePoint.Add(12.5);
        CoreDataSaver.SaveCurrentLevel();
    }

    /// <summary>
    /// Beyond what was saved, the test expects the defaults of a new profile: two wheel bases, and
    /// default equipment ids alongside the bought 121.
    /// </summary>
    [Fact]
    public void SavedLevelPartsEquipmentAndCoinsComeBackAfterARestart()
    {
        string path = newProfile();
        CoreDataLoader.LoadAllData();
        saveLevel(4, 120.5f);
        GamePartData.AddNewPart(Turbine);
        CoreDataShop.PurchaseEquipment(121);
        CoreDataShop.ActiveEquipmentPack[CoreDataShop.EquipmentPackType.helmet] = 121;
        CoreDataSaver.SaveUseEquipment();
        CurrencyManager.AddMoney(250, CurrencyType.COINS, Silent);

        restart(path);

        LevelData level = CoreData.AllLevel[4];
        Assert.Equal(120.5f, level.RecordMileage);
        Assert.True(level.WasComplete);
        Assert.Equal(3, level.CountOfTry);
        Assert.Equal(new List<double> { 12.5 }, level.RecordTimePoint);
        Assert.Equal(1, GamePartData.UserParts[Turbine]);
        Assert.Equal(2, GamePartData.UserParts[CoreDataShop.PartType.wheel_base]);
        Assert.Equal(121, CoreDataShop.ActiveEquipmentPack[CoreDataShop.EquipmentPackType.helmet]);
        // Both sides are sorted, so only which ids are present counts, not the order they were
        // saved in.
        Assert.Equal(new[] { 120, 121, 162, 164, 49 }.OrderBy(i => i), CoreDataShop.ListPurchasedEquipmentId.OrderBy(i => i));
        // The 250 coins added sit on top of the starting balance.
        Assert.Equal(CoreDataLoader.coinsStartingBalance + 250, coins);
    }

    /// <summary>
    /// Each value is saved through its own CoreDataSaver call, then changed in memory, so the
    /// assertions prove the reload.
    /// </summary>
    [Fact]
    public void OptionsCountersZoneChallengesEventsAndTrophiesComeBackAfterARestart()
    {
        string path = newProfile();
        CoreDataLoader.LoadAllData();
        CoreDataOptions.soundMusicActive = false;
        CoreDataSaver.SaveSoundMusicState();
        CoreData.MainData.TotalRaceCount = 12;
        CoreDataSaver.SaveTotalCountOfRace();
        CoreData.MainData.TotalGameTime = TimeSpan.FromMinutes(90);
        CoreDataSaver.SaveGameStopwatch();
        CoreData.CarConstructor.ConstructionZone[4, 2] = new CoreData.CarConstructor.PartShortInfo(Cabin, 90);
        CoreData.CarConstructor.PreloadedRoverZoneIsClear = false;
        CoreDataSaver.SaveConstructionZone();
        // Only the first two Moon levels get a status; the third is expected to come back at its
        // default, LOCKED.
        CoreDataSaver.SaveChallengLevels("MoonChallengeLevelsStatus", new[] { ChallengeData.ChallengeStatus.COMPLETED, ChallengeData.ChallengeStatus.UNLOCKED });
        GameModeTournament.TourneyData.Attempts = 1;
        CoreDataSaver.SaveTournamentLives();
        CoreDataSaver.SetCompletedEvent("Halloween2016");
        CoreDataShop.Xmas2016EventItem.Loot.SetLootFounded("token_3");
        CoreDataShop.AllTrophies[1].SetState(TrophyData.TrophyState.COMPLETE);
        CoreDataSaver.SetTrophyData(CoreDataShop.AllTrophies[1]);
        CoreDataShop.AllTrophyTask[CoreDataShop.TrophyTask.buy_first_part].State = BaseTrophyTask.TrophyTaskState.COMPLETE;
        CoreDataSaver.SetTrophyTaskData(CoreDataShop.AllTrophyTask[CoreDataShop.TrophyTask.buy_first_part]);
        CoreDataSaver.SetNotShowedTrophyTasks(new List<CoreDataShop.TrophyTask> { CoreDataShop.TrophyTask.buy_first_part });
        CoreDataSaver.SetNotifiedSpecialEventOnStart("Xmas2016");
        CoreDataSaver.SaveCurrentTime();
        // The stored time string is kept so it can be compared exactly after the reload.
        string saveTime = PlayerPrefs.GetString("currentTimeState");

        // These three overwrite saved values in memory before the restart; finding the saved
        // values afterwards shows they were read from the file.
        CoreDataOptions.soundMusicActive = true;
        // Writes the private attempts field directly, without going through a saver.
        GameModeTournament.TourneyData.Set("attempts", 3);
        CoreData.CarConstructor.ConstructionZone = new CoreData.CarConstructor.PartShortInfo[5, 10];
        restart(path);

        Assert.False(CoreDataOptions.soundMusicActive);
        Assert.Equal(12, CoreData.MainData.TotalRaceCount);
        Assert.Equal(TimeSpan.FromMinutes(90), CoreData.MainData.TotalGameTime);
        Assert.Equal(Cabin, CoreData.CarConstructor.ConstructionZone[4, 2].ObjectType);
        Assert.Equal(90f, CoreData.CarConstructor.ConstructionZone[4, 2].RotatePosition);
        Assert.Equal(new[] { ChallengeData.ChallengeStatus.COMPLETED, ChallengeData.ChallengeStatus.UNLOCKED, ChallengeData.ChallengeStatus.LOCKED },
            CoreData.GameModes.Moon.ChallengeData.LevelsStatus.Take(3).ToArray());
        Assert.Equal(1, GameModeTournament.TourneyData.Attempts);
        Assert.Contains("Halloween2016", CoreData.CompletedSpecialEvents);
        Assert.True(CoreDataLoader.GetLootsByEventName("Xmas2016").ContainsKey("token_3"));
        // Trophies and trophy tasks are loaded one by one before their state is read; trophy 2 was
        // never saved and is expected to load as NOT_COMPLETE.
        CoreDataLoader.GetTrophyData(1);
        CoreDataLoader.GetTrophyData(2);
        Assert.Equal(TrophyData.TrophyState.COMPLETE, CoreDataShop.AllTrophies[1].State);
        Assert.Equal(TrophyData.TrophyState.NOT_COMPLETE, CoreDataShop.AllTrophies[2].State);
        CoreDataLoader.GetTrophyTaskData(CoreDataShop.TrophyTask.buy_first_part);
        Assert.Equal(BaseTrophyTask.TrophyTaskState.COMPLETE, CoreDataShop.AllTrophyTask[CoreDataShop.TrophyTask.buy_first_part].State);
        Assert.Equal(new[] { (int)CoreDataShop.TrophyTask.buy_first_part }, CoreDataLoader.GetNotShowedTrophyTasks().Select(t => (int)t).ToArray());
        Assert.Equal(new[] { "Xmas2016" }, CoreDataLoader.GetNotifiedSpecialEventsOnStart());
        Assert.Equal(saveTime, CoreDataLoader.GetSaveTime());
    }

    /// <summary>
    /// Three stored values are rewritten as text between save and load, so none of them matches its
    /// stored check any more.
    /// </summary>
    [Fact]
    public void ValuesChangedInThePrefsFileFailTheirCheckAndAreReset()
    {
        string path = newProfile();
        CoreDataLoader.LoadAllData();
        GamePartData.AddNewPart(Turbine);
        GamePartData.AddNewPart(Cabin);
        saveLevel(2, 300f);
        saveLevel(3, 40f);
        CurrencyManager.AddMoney(50, CurrencyType.COINS, Silent);

        // Part_5 becomes 9, Currency_COINS becomes 5000, and within Level_2 the entry 3=300
        // becomes 3=999.
        restart(path, file => setPref(setPref(setPref(file, "Part_5", null, "9"), "Currency_COINS", null, "5000"), "Level_2", "3=300", "3=999"));

        // The test expects the turbine count back at 0, while the cabin, added in the same way but
        // not edited, keeps 1.
        Assert.Equal(0, GamePartData.UserParts[Turbine]);
        Assert.Equal(1, GamePartData.UserParts[Cabin]);
        // The edited level 2 is gone altogether, while level 3, saved the same way, keeps its 40.
        Assert.False(CoreData.AllLevel.ContainsKey(2));
        Assert.Equal(40f, CoreData.AllLevel[3].RecordMileage);
        // The edited balance reads as 0, not as the starting balance plus 50.
        Assert.Equal(0, coins);
    }

    /// <summary> Changes a value in the prefs file as a player would by hand (the whole value when from is null). </summary>
    static string setPref(string file, string key, string from, string to)
    {
        // Matches lines of one word character, a tab, the key and a tab, and keeps that prefix;
        // with from null the whole value is replaced, otherwise every occurrence of from inside
        // it. For example, "3=300" in the Level_2 line becomes "3=999".
        return Regex.Replace(file, "(?m)^(\\w\t" + Regex.Escape(key) + "\t)(.*)$", m => m.Groups[1].Value + (from == null ? to : m.Groups[2].Value.Replace(from, to)));
    }

    [Fact]
    public void ProtectionAcceptsSignedValuesAndRejectsChangedOrUnsignedOnes()
    {
        // The path is not needed, because this test never restarts.
        newProfile();
        // The value is stored without a hash, so the checks below show how unsigned values are
        // treated.
        PlayerPrefs.SetInt("Part_4", 2);
        Assert.True(CoreDataProtection.CheckData("Part_4", "2")); // no save protected yet: taken as it is
        Assert.False(CoreDataProtection.CheckData("Part_4", "2")); // from now on a value needs its hash
        CoreDataProtection.WriteCheckData("Part_4", "2");
        Assert.True(CoreDataProtection.CheckData("Part_4", "2"));
        Assert.False(CoreDataProtection.CheckData("Part_4", "3"));
        PlayerPrefs.DeleteKey("Part_4");
        Assert.True(CoreDataProtection.CheckData("Part_4", "3")); // nothing stored: nothing to check, old hash dropped
        PlayerPrefs.SetInt("Part_4", 3);
        // A value stored again, still without a hash, is rejected once protection is active.
        Assert.False(CoreDataProtection.CheckData("Part_4", "3"));
    }

    [Fact]
    public void TryBuyPaysWhenTheMoneyIsThereAndOtherwiseShowsWhatIsMissing()
    {
        newProfile();
        // TryBuy is expected to open this box when the money is short, so it must exist first.
        MessageBox box = newMessageBox();
        CurrencyManager.SetMoney(100, CurrencyType.COINS);
        CurrencyManager.SetMoney(0, CurrencyType.CRYSTALS);
        var price = new CurrencyItem(150, CurrencyType.COINS);
        int bought = 0, discarded = 0;

        // 150 coins are asked and 100 are held, so the box opens showing the 50 that are missing
        // and nothing is paid.
        CurrencyManager.TryBuy(price, CurrencyManager.REASON_OF_CHANGE.buy_part, null, s => bought++, s => discarded++);
        Assert.True(box.gameObject.activeSelf);
        Assert.Equal("50$", ((tk2dTextMesh)box.Get("missingText")).text);
        Assert.Equal(100, coins);
        click(box, "btnBuy"); // no crystals to convert: the store's crystal sack, which stays unpaid
        Assert.True(box.gameObject.activeSelf);
        click(box, "btnClose");
        // Closing the box calls the discard callback once and the buy callback never.
        Assert.Equal(new[] { 0, 1 }, new[] { bought, discarded });

        CurrencyManager.SetMoney(200, CurrencyType.COINS);
        // With 200 coins the price is paid at once with no box; 200 - 150 leaves 50.
        CurrencyManager.TryBuy(price, CurrencyManager.REASON_OF_CHANGE.buy_part, null, s => bought++);
        Assert.Equal(50, coins);
        Assert.Equal(1, bought);
    }

    [Fact]
    public void MessageBoxConvertsCrystalsForMissingCoinsAndThenBuys()
    {
        newProfile();
        MessageBox box = newMessageBox();
        CurrencyManager.SetMoney(100, CurrencyType.COINS);
        CurrencyManager.SetMoney(3, CurrencyType.CRYSTALS);
        int bought = 0;

        // 300 coins are asked and 100 held, so 200 are missing; the box prices that at 2 crystals.
        CurrencyManager.TryBuy(new CurrencyItem(300, CurrencyType.COINS), CurrencyManager.REASON_OF_CHANGE.buy_part, null, s => bought++);
        Assert.Equal("2#", ((tk2dTextMesh)box.Get("priceText")).text);
        // Checks the conversion directly: 200 coins need 2 crystals.
        Assert.Equal(new CurrencyItem(2, CurrencyType.CRYSTALS), new CurrencyItem(200, CurrencyType.COINS).NeedCrystalsForConversion());
        // Equal amounts in different currencies must not be equal, or a coin price could match a
        // crystal price.
        Assert.NotEqual(new CurrencyItem(2, CurrencyType.COINS), new CurrencyItem(2, CurrencyType.CRYSTALS));
        // Buying converts 2 of the 3 crystals, which adds 250 coins; the 300-coin price is then
        // paid from 350, leaving 50 coins and 1 crystal.
        click(box, "btnBuy");

        Assert.Equal(1, bought);
        Assert.False(box.gameObject.activeSelf);
        Assert.Equal(1, CurrencyManager.GetCurrency(CurrencyType.CRYSTALS).Balance);
        Assert.Equal(100 + 250 - 300, coins);
    }

    /// <summary>
    /// Builds the box as the inspector would: text meshes and buttons assigned to its private
    /// fields by name.
    /// </summary>
    static MessageBox newMessageBox()
    {
        var go = new GameObject("MessageBox");
        // The object stays inactive while the fields are set; in Unity, Awake on a component added
        // to an inactive object waits until the object is activated, by which time every field is
        // set.
        go.SetActive(false);
        MessageBox box = go.AddComponent<MessageBox>();
        foreach (string text in new[] { "missingText", "priceText" })
            box.Set(text, new GameObject(text).AddComponent<tk2dTextMesh>());
        foreach (string btn in new[] { "btnBuy", "btnClose" })
        {
            GameObject button = new GameObject(btn);
            // click looks up the tk2dUIItem on the same object as the SimpleBtn, so both must be
            // on one object.
            button.AddComponent<tk2dUIItem>();
            box.Set(btn, button.AddComponent<SimpleBtn>());
        }
        go.SetActive(true);
        return box;
    }

    /// <summary>
    /// Presses a button by simulating a click on its tk2dUIItem, so the box's own handlers run.
    /// </summary>
    static void click(MessageBox box, string btn)
    {
        ((SimpleBtn)box.Get(btn)).GetComponent<tk2dUIItem>().SimulateClick();
    }

    [Fact]
    public void StarterPackPaidInTheStoreIsProvidedAndCheckedAgainOnEachLoad()
    {
        string path = newProfile();
        CoreDataLoader.LoadAllData();
        // Without a payment mark the purchase action is expected to grant nothing, and the turbine
        // count stays 0.
        CoreDataShop.Purchases[CoreDataShop.PurchaseType.STARTER_PACK].PurchaseAction(); // the store answers unpaid
        Assert.Equal(0, GamePartData.UserParts[Turbine]);

        // Marks the store product as paid, so the next purchase action grants the pack.
        RC.SDK.NativeStore.Instance.MarkPaid("starter_pack");
        CoreDataShop.Purchases[CoreDataShop.PurchaseType.STARTER_PACK].PurchaseAction();
        Assert.Equal(new[] { 1, 1, 4 }, new[] { GamePartData.UserParts[Turbine], GamePartData.UserParts[Cabin], GamePartData.UserParts[CoreDataShop.PartType.wheel_base] });
        Assert.Contains(165, CoreDataShop.ListPurchasedEquipmentId);

        restart(path);
        // A second load after the one restart already did must not grant the pack again: the
        // counts stay 1, 1 and 4.
        CoreDataLoader.LoadAllData();
        Assert.Equal(new[] { 1, 1, 4 }, new[] { GamePartData.UserParts[Turbine], GamePartData.UserParts[Cabin], GamePartData.UserParts[CoreDataShop.PartType.wheel_base] });
    }

    [Fact]
    public void BalanceChangedInMemoryReadsAsZeroAndIsSaved()
    {
        newProfile();
        Currency currency = CurrencyManager.GetCurrency(CurrencyType.COINS);
        Assert.Equal(CoreDataLoader.coinsStartingBalance, currency.Balance);
        // Writes the private balance field directly, without the path that keeps the stored check
        // in step.
        currency.Set("balance", 9999);
        // The changed balance fails its check, reads as 0, and 0 is what ends up stored.
        Assert.Equal(0, currency.Balance);
        Assert.Equal(0, PlayerPrefs.GetInt("Currency_COINS"));
    }

    [Fact]
    public void PacketOfAProfileAppliedToAnEmptyOneGivesTheSameProfile()
    {
        newProfile();
        CoreDataLoader.LoadAllData();
        saveLevel(4, 120.5f);
        GamePartData.AddNewPart(Turbine);
        GamePartData.PartsLevels[CoreDataShop.PartType.wheel_base] = 2;
        CoreDataSaver.SaveProperty(CoreDataShop.PartType.wheel_base);
        CurrencyManager.SetMoney(300, CurrencyType.COINS);
        CurrencyManager.SetMoney(7, CurrencyType.CRYSTALS);
        CoreDataShop.PurchaseEquipment(121);
        CoreDataSaver.SaveIsEquipmentNew(121, false);
        CoreDataSaver.SetCompletedEvent("Halloween2016");
        CoreDataShop.AllTrophies[2].SetState(TrophyData.TrophyState.COMPLETE);
        CoreDataSaver.SetTrophyData(CoreDataShop.AllTrophies[2]);
        PlayerPrefs.SetInt("GarageSlotState2", 1);
        PlayerPrefs.SetInt("splashTutorial_1", 1);
        ChallengeData moon = CoreData.GameModes.Moon.ChallengeData;
        moon.LevelsStatus = new[] { ChallengeData.ChallengeStatus.COMPLETED }.Concat(moon.LevelsStatus.Skip(1)).ToArray();
        ExperienceManager.AddExperience(new ExperienceItem(1000), "test");
        // The packet is taken from the full profile and its dump kept for comparison.
        SyncDataPacket packet = CoreDataSync.GetJSonSyncData();
        string profile = dump(packet);

        // A second new profile has nothing of the first except the packet held in memory.
        newProfile();
        CoreDataLoader.LoadAllData();
        CoreDataSync.ApplyNewData(packet);

        // Comparing dumps checks every packet field at once; the coin and turbine checks below
        // check two of them through the game's own objects.
        Assert.Equal(profile, dump(CoreDataSync.GetJSonSyncData()));
        Assert.Equal(300, coins);
        Assert.Equal(1, GamePartData.UserParts[Turbine]);
    }

    /// <summary> Every field of the packet, dictionaries in key order. </summary>
    static string dump(object value)
    {
        // Dictionaries are tested before lists; keys are sorted as strings, so "10" comes before
        // "2" and hash order cannot change the result.
        var dict = value as IDictionary;
        if (dict != null)
            return "{" + string.Join(",", dict.Keys.Cast<object>().OrderBy(k => k.ToString()).Select(k => k + ":" + dump(dict[k]))) + "}";
        // Lists keep their order, because order inside a list is part of the data.
        if (value is IList)
            return "[" + string.Join(",", ((IList)value).Cast<object>().Select(dump)) + "]";
        if (value is SyncDataPacket)
            return string.Join("\n", typeof(SyncDataPacket).GetFields().Select(f => f.Name + "=" + dump(f.GetValue(value))));
        // Anything else is compared as its Convert.ToString text.
        return Convert.ToString(value);
    }

    [Fact]
    public void ClearSyncDataWipesTheProfileAndReloadsItsDefaults()
    {
        newProfile();
        CoreDataLoader.LoadAllData();
        saveLevel(4, 120.5f);
        GamePartData.AddNewPart(Turbine);
        CurrencyManager.SetMoney(300, CurrencyType.COINS);
        CoreDataShop.PurchaseEquipment(121);
        PlayerPrefs.SetInt("GarageSlotState3", 1);

        // Wiping is expected to bring back the defaults of a new profile: no levels, two wheel
        // bases, the starting balance and the default equipment 120 without the bought 121.
        CoreDataSync.ClearSyncData();

        Assert.Empty(CoreData.AllLevel);
        Assert.Equal(0, GamePartData.UserParts[Turbine]);
        Assert.Equal(2, GamePartData.UserParts[CoreDataShop.PartType.wheel_base]);
        Assert.Equal(CoreDataLoader.coinsStartingBalance, coins);
        Assert.DoesNotContain(121, CoreDataShop.ListPurchasedEquipmentId);
        Assert.Contains(120, CoreDataShop.ListPurchasedEquipmentId);
        // After a restart from the same file, the garage slot is gone from disk too.
        restart(PlayerPrefs.Path);
        Assert.Equal(0, PlayerPrefs.GetInt("GarageSlotState3"));
    }

    /// <summary>
    /// The packet fills only a few fields; the rest show what the merge does when data is missing.
    /// </summary>
    [Fact]
    public void SyncMergeKeepsBoughtSlotsFillsMissingFieldsAndKeepsTheLargerExperience()
    {
        newProfile();
        CoreDataLoader.LoadAllData();
        PlayerPrefs.SetInt("GarageSlotState1", 1);
        CoreDataShop.ActiveEquipmentPack[CoreDataShop.EquipmentPackType.helmet] = 121;
        // Starts from an otherwise empty packet.
        var packet = new SyncDataPacket("1.40", "", "", "device");
        // Level 7 arrives with only its completion flag; the other fields are expected to take
        // defaults, such as MaxLenght float.MaxValue.
        packet.AllLevelSyncData["7"] = new Dictionary<string, object> { { "repmax_WasComplete", 1 } };
        packet.CurrencySyncData["acc_GOLD"] = 5;
        packet.CurrencySyncData["acc_coins"] = 40;
        packet.UserExperienceTotal = 10;

        CoreDataSync.ApplyNewData(packet);

        // A bought slot absent from the packet is kept.
        Assert.Equal(1, PlayerPrefs.GetInt("GarageSlotState1"));
        Assert.True(CoreData.AllLevel[7].WasComplete);
        Assert.Equal(float.MaxValue, CoreData.AllLevel[7].MaxLenght);
        // The coins entry replaces the local balance, so 40 are left.
        Assert.Equal(40, coins);
        // The packet carries no active equipment, so the helmet goes back from 121 to the default
        // 120.
        Assert.Equal(120, CoreDataShop.ActiveEquipmentPack[CoreDataShop.EquipmentPackType.helmet]);
        // The local total of 90 is larger than the packet's 10, so it stays.
        Assert.Equal(90, ExperienceManager.ExperienceTotal);

        packet.UserLevel = 9;
        packet.UserExperienceTotal = 5000;
        // 5000 is larger than the local 90, so the packet's total and its level 9 are taken.
        CoreDataSync.ApplyNewData(packet);
        Assert.Equal(9, ExperienceManager.Level);
        Assert.Equal(5000, ExperienceManager.ExperienceTotal);
    }

    /// <summary>
    /// "1.5" is older than "1.40" because 5 &lt; 40 part by part, not as decimals; "1.40.1" is
    /// newer because of its extra part; "1" and "" count as older.
    /// </summary>
    [Theory]
    [InlineData("1.40", CoreDataSync.Version.Current)]
    [InlineData("1.5", CoreDataSync.Version.Old)]
    [InlineData("1.41", CoreDataSync.Version.New)]
    [InlineData("1.40.1", CoreDataSync.Version.New)]
    [InlineData("1", CoreDataSync.Version.Old)]
    [InlineData("", CoreDataSync.Version.Old)]
    public void VersionOfAPacketIsComparedPartByPart(string version, CoreDataSync.Version expected)
    {
        // The comparison is private, so it is reached by reflection and called on the version
        // string alone.
        MethodInfo isNewVersion = typeof(CoreDataSync).GetMethod("isNewVersion", BindingFlags.NonPublic | BindingFlags.Static);
        Assert.Equal(expected, isNewVersion.Invoke(null, new object[] { version }));
    }

    [Fact]
    public void LevelsInTheOldBareValueFormatLoadByPosition()
    {
        newProfile();
        PlayerPrefsX.SetIntArray("AllLevels", new[] { 7 });
        // Nine bare values read by position: id, mileage, flight time, user level, purchased, max
        // length, tries, completion, and coins written as 15=40, of which only 40 is expected to
        // be used.
        PlayerPrefsX.SetStringArray("Level_7", new[] { "7", "120.5", "3.5", "2", "True", "300", "4", "True", "15=40" });
        // The signed entries are joined with no separator, in their order, to form the value the
        // hash is written for.
        CoreDataProtection.WriteCheckData("Level_7", "7" + "120.5" + "3.5" + "True" + "True"); // entries 0, 1, 2, 4 and 7 are signed

        CoreDataLoader.LoadAllData();

        LevelData level = CoreData.AllLevel[7];
        Assert.Equal(new object[] { 7, 120.5f, 3.5f, 2, true, 300f, 4, true, 40 },
            new object[] { level.LevelId, level.RecordMileage, level.RecordFlightTime, level.UserLevel, level.Purchased, level.MaxLenght, level.CountOfTry, level.WasComplete, level.TotalCoinsCollected });
    }

    [Fact]
    public void OldVersionsGetTheTutorialsMarkedSeenOnceTheyHaveRaced()
    {
        // Version 1.2 with five races is expected to get the first splash tutorial marked seen and
        // the stored version raised to 1.40.
        newProfile();
        PlayerPrefs.SetString("GVer", "1.2");
        PlayerPrefs.SetInt("totalCountOfRace", 5);
        CoreDataLoader.LoadAllData();
        Assert.Equal(1, PlayerPrefs.GetInt("splashTutorial_1"));
        Assert.Equal("1.40", PlayerPrefs.GetString("GVer"));

        // With version 1.3 and no race count stored, the tutorial key is never written.
        newProfile();
        PlayerPrefs.SetString("GVer", "1.3");
        CoreDataLoader.LoadAllData();
        Assert.False(PlayerPrefs.HasKey("splashTutorial_1"));
    }

    [Fact]
    public void ContentAndMissionConfigsLoadFromResources()
    {
        newProfile();
        bool raised = false;
        // The loaded event must fire during the content load itself.
        CoreDataLoader.AllAssetWasLoadedAction += () => raised = true;
        CoreDataLoader.LoadContentFromAsset();
        Assert.True(raised);
        Assert.Equal("part_turbine", CoreDataShop.AllParts[Turbine].LocalizationCodeName);
        Assert.Equal(121, CoreDataShop.AllEquipComplect[121].Parts[CoreDataShop.EquipmentElementType.hero_head]);
        Assert.Equal("trophy_rookie", CoreDataShop.AllTrophies[1].LocalizationCodeName);
        Assert.Equal(30, CoreDataShop.AllTrophyTask[CoreDataShop.TrophyTask.buy_first_part].Experience.Experience);
        Assert.Equal(11, CoreDataShop.AllPlanets[2].LevelsID[0]);

        // Each config replaces the preloaded rover zone, so each assertion checks the zone right
        // after its own load.
        CoreDataLoader.LoadDailyMission(3);
        Assert.Equal(CoreDataShop.PartType.turbine, CoreData.CarConstructor.PreloadedRoverZone[2, 2].ObjectType);
        CoreDataLoader.LoadHalloweenChallengeConfig(99); // unknown: the base rover
        Assert.Equal(CoreDataShop.PartType.box_base, CoreData.CarConstructor.PreloadedRoverZone[3, 3].ObjectType);
        Assert.Equal(1, CoreDataLoader.LoadAsteroidMission(3)[Turbine]);
        // An unknown asteroid mission gives a dictionary without the turbine.
        Assert.False(CoreDataLoader.LoadAsteroidMission(99).ContainsKey(Turbine));
    }

    [Fact]
    public void SpinsComeAtTheNextSlotAndTheDailyRestartAtAComingMidnight()
    {
        // SpinsTimes is static, so the real list is kept here and put back after the spin checks.
        List<DateTime> spinsTimes = TimerPresets.SpinsTimes;
        // Only the time of day counts; from 20:00 three days ago the next slot is 05:00 today.
        TimerPresets.SpinsTimes = new List<DateTime> { new DateTime(2000, 1, 1, 18, 0, 0), new DateTime(2000, 1, 1, 5, 0, 0) };
        DateTime today = DateTime.Now.Date;
        Assert.Equal(today.AddHours(5), TimerPresets.TimeToGiveSpin(today.AddDays(-3).AddHours(20)));
        // At exactly 05:00 the next slot is 18:00, and from 19:00 it is 05:00 tomorrow.
        Assert.Equal(today.AddHours(18), TimerPresets.TimeToGiveSpin(today.AddHours(5)));
        Assert.Equal(today.AddDays(1).AddHours(5), TimerPresets.TimeToGiveSpin(today.AddHours(19)));
        TimerPresets.SpinsTimes = spinsTimes;

        float seconds = TimerPresets.RestartNewDailyTime;
        DateTime restart = DateTime.Now.AddSeconds(seconds);
        Assert.InRange(seconds, 3600f, 25 * 3600f);
        // The restart time must land within two seconds of midnight on either side, since a moment
        // passes between the two clock reads.
        Assert.True(restart.TimeOfDay < TimeSpan.FromSeconds(2) || restart.TimeOfDay > TimeSpan.FromHours(24) - TimeSpan.FromSeconds(2));
    }
}
