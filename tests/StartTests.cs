/*
 * Drives the game's start-up inside a test scene and checks what each step leaves behind. The
 * constructor resets static state that outlives a scene. startLoader assembles the loader scene
 * from inactive objects and then wakes it. PlayerLoop.Step and PlayerLoop.Run advance frames and
 * Time.time, so the tests can assert when events are raised. The alarm and new-day tests create
 * GlobalTimeCounter through startTimeCounter and then add an AlarmListner; the new-day test shows
 * that nothing is raised until that listener exists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RC;
using RC.Currency;
using TORVATIA;
using TORVATIA.SDK;
using TORVATIA.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the host runs it, the loader scene's rules, alarms and the new day (stopwatches: GameplayTests).
/// </summary>
public class StartTests
{
    /// <summary>
    /// Holds the Time.time of each AllComponentsWasLoaded raise. startLoader replaces the list
    /// before subscribing, so a test only sees raises from the loader it started last.
    /// </summary>
    List<float> loadedAt;

    /// <summary>A fresh scene; the static flags and events a previous test's dropped objects left are cleared.</summary>
    public StartTests()
    {
        Helpers.NewScene();
        GameLoaderController.LoadingConfigWasCompleteState = false;
        GameLoaderController.AllComponentsWasLoadedState = false;
        // Each event gets a fresh empty delegate, which drops every handler attached earlier, so a
        // test's own += subscriptions are the only ones that run.
        CoreDataConfigLoader.LoadingCompleted = (configWasApply) => { };
        CoreDataLoader.ClearAllLoadedPointer();
        GlobalTimeCounter.AlarmActivate = (alarmID) => { };
        GlobalTimeCounter.NewDayHasCome = () => { };
        AlarmListner.OnAlarmAction = (alarmID) => { };
        AlarmListner.NewDayHasCome = () => { };
        AlarmListner.CheckAlarms = () => { };
    }

    /// <summary>
    /// Builds the loader scene as the scene file holds it and wakes it. With extentionsAwake its
    /// ExtentionsInitializer has already run before the loader, so no config load is under way (a late one comes
    /// from the test).
    /// </summary>
    GameLoaderController startLoader(bool withServices = false, bool extentionsAwake = false)
    {
        // Every object starts inactive so Set can fill the serialized fields before any Awake
        // runs, as when the scene file loads. The loader is activated only at the very end.
        GameObject systems = new GameObject("GameSystemInitializer");
        systems.SetActive(false);
        GameSystemInitializer initializer = systems.AddComponent<GameSystemInitializer>();
        if (withServices)
        {
            Program.SetServicePrefabs(initializer);
        }
        GameObject extentions = new GameObject("ExtentionsInitializer");
        // Activating this object here, while the loader is still inactive, makes
        // ExtentionsInitializer wake before GameLoaderController.
        extentions.SetActive(extentionsAwake);
        GameObject loader = new GameObject("GameLoader");
        loader.SetActive(false);
        // Set writes a private field by name and returns the component, so the chain wires the
        // four references the loader reads when it wakes.
        GameLoaderController controller = loader.AddComponent<GameLoaderController>()
            .Set("HockeyAppSDK", loader.AddComponent<BaseSDK>())
            .Set("gameSystemInitializer", initializer)
            .Set("extentionsInitializer", extentions.AddComponent<ExtentionsInitializer>())
            .Set("privacySplash", new GameObject("SplashPrivacy"));
        loadedAt = new List<float>();
        controller.AllComponentsWasLoaded += () => loadedAt.Add(Time.time);
        loader.SetActive(true);
        return controller;
    }

    [Fact]
    public void LoaderStartsServicesLoadsProfileAndRaisesAllComponentsWasLoadedOnce()
    {
        // The coins saved in prefs must show up as the balance after one frame, which means the
        // profile loads during the first frame.
        PlayerPrefs.SetInt("Coins", 345);

        startLoader(withServices: true);
        PlayerLoop.Step();

        Assert.True(CoreDataLoader.AllAssetWasLoaded);
        Assert.Equal(345, CurrencyManager.GetCurrency(CurrencyType.COINS).Balance);
        Assert.Empty(loadedAt);

        // Running a second past the cooldown gives any fallback raise time to happen, so Single
        // below also rules out a second raise.
        PlayerLoop.Run(GameLoaderController.COOLDOWN_LOADER_TIME + 1f);

        // The remote config ended (nothing applied) before the components were up: raised with them, and only then.
        Assert.Single(loadedAt);
        Assert.InRange(loadedAt[0], 0.05f, 0.07f);
        Assert.False(PlayerPrefs.HasKey("torralioJsonParam"));
    }

    /// <summary>The host example run as a user runs it, in its own process on the given prefs file.</summary>
    static string runHost(string prefs)
    {
        // Standard output is read to its end before WaitForExit, so the host cannot stall on a
        // full output pipe while this process waits for it.
        var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe")) { UseShellExecute = false, RedirectStandardOutput = true };
        start.EnvironmentVariables["PLAYERPREFS_PATH"] = prefs;
        using (Process host = Process.Start(start))
        {
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void HostStartsEveryServiceOnceAndASecondStartFindsWhatTheFirstSaved()
    {
        string first = runHost(PlayerPrefs.Path);
        System.Threading.Thread.Sleep(1000); // a second start that saved its own install time would show a later one
        string second = runHost(PlayerPrefs.Path);

        Assert.Contains("AllComponentsWasLoaded raised 1 time(s)", first);
        Assert.Contains("Services not started: none", first);
        Assert.Contains(": saved by an earlier start", second);
        // Single demands exactly one profile line from the first run. Finding that same line,
        // install time included, in the second run's output shows the time was read back rather
        // than saved again.
        string profile = first.Split('\n').Single(line => line.StartsWith("Profile: installed "));
        Assert.Contains(profile, second);
    }

    [Fact]
    public void ConfigArrivingAfterTheComponentsRaisesAllComponentsWasLoadedThenAndIsKept()
    {
        startLoader(extentionsAwake: true);
        PlayerLoop.Run(1f);
        Assert.True(GameLoaderController.AllComponentsWasLoadedState);
        Assert.Empty(loadedAt);

        // Time.time is taken before the parse starts, and the assertion demands the raise at
        // exactly that time, with no cooldown wait in between.
        float arrivedAt = Time.time;
        CoreDataConfigLoader.StartParsingConfig("{\"MAX_TOURNAMENT_LIVES\": 5}", false);
        PlayerLoop.Run(GameLoaderController.COOLDOWN_LOADER_TIME);

        Assert.Equal(new[] { arrivedAt }, loadedAt.ToArray());
        Assert.Equal(5, CoreDataLoader.MAX_TOURNAMENT_LIVES);
        Assert.Equal("{\"MAX_TOURNAMENT_LIVES\": 5}", PlayerPrefs.GetString("torralioJsonParam"));
    }

    [Fact]
    public void ConfigKeptFromAnEarlierStartIsAppliedBeforeTheProfileLoads()
    {
        // The default is forced to 100 so that reading 250 afterwards can only come from the kept
        // config.
        CoreDataLoader.coinsStartingBalance = 100;
        PlayerPrefs.SetString("torralioJsonParam", "{\"coinsStartingBalance\": 250}");
        var applied = new List<bool>();
        startLoader(extentionsAwake: true);
        CoreDataConfigLoader.LoadingCompleted += applied.Add;
        PlayerLoop.Run(0.1f);

        Assert.Equal(new[] { true }, applied.ToArray());
        Assert.Equal(250, CoreDataLoader.coinsStartingBalance);
    }

    [Fact]
    public void WithNoConfigTheLoaderFallsBackOnceAfterCooldown()
    {
        startLoader(extentionsAwake: true);
        PlayerLoop.Run(GameLoaderController.COOLDOWN_LOADER_TIME);
        Assert.Empty(loadedAt);

        PlayerLoop.Run(1f);
        // The null config arrives about a second after the cooldown. The recorded raise lies
        // between COOLDOWN_LOADER_TIME and 0.1 s after it, so the raise was the fallback at the
        // cooldown's end. This late completion adds no second raise, yet it still marks config
        // loading complete.
        CoreDataConfigLoader.StartParsingConfig(null, false);
        PlayerLoop.Run(1f);

        Assert.Single(loadedAt);
        Assert.InRange(loadedAt[0], GameLoaderController.COOLDOWN_LOADER_TIME, GameLoaderController.COOLDOWN_LOADER_TIME + 0.1f);
        Assert.True(GameLoaderController.LoadingConfigWasCompleteState);
    }

    [Fact]
    public void SyncIdMigrationRunsOnceAndOnlyWithASyncId()
    {
        CoreDataSync.service_lastSyncID = 0;
        startLoader();
        Assert.False(PlayerPrefs.HasKey("AndroidIntVer"));

        // With a nonzero id the migration runs: 77 becomes 1 and AndroidIntVer is written.
        CoreDataSync.service_lastSyncID = 77;
        startLoader();
        Assert.Equal(1UL, CoreDataSync.service_lastSyncID);
        Assert.Equal(140000, PlayerPrefs.GetInt("AndroidIntVer"));

        // AndroidIntVer now exists in the shared prefs, so a third start keeps 78 as it is; the
        // migration has already run.
        CoreDataSync.service_lastSyncID = 78;
        startLoader();
        Assert.Equal(78UL, CoreDataSync.service_lastSyncID);
    }

    static GlobalTimeCounter startTimeCounter()
    {
        // The component sits on a child of an inactive parent, so it is inactive in the hierarchy
        // and does not wake by itself. InitGlobalTimeCounter receives it, and the helper returns
        // whatever Instance becomes.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject prefab = new GameObject("GlobalTimeCounter");
        prefab.transform.parent = prefabs.transform;
        GlobalTimeCounter.InitGlobalTimeCounter(prefab.AddComponent<GlobalTimeCounter>());
        return GlobalTimeCounter.Instance;
    }

    [Fact]
    public void AlarmsKeptAcrossRunsReachAlarmListnerWhenDueOnly()
    {
        PlayerPrefs.SetString("GlobalTimeCounterDay", DateTime.Today.ToString("yyyy-MM-dd"));
        // starterPackAlarm is set twice, first an hour ahead and then a second ago. Only it fires
        // later, so the second SetAlarm replaced the first and left it already due.
        GlobalTimeCounter.SetAlarm("starterPackAlarm", DateTime.Now.AddHours(1));
        GlobalTimeCounter.SetAlarm("starterPackAlarm", DateTime.Now.AddSeconds(-1));
        GlobalTimeCounter.SetAlarm("giftAlarm", DateTime.Now.AddHours(1));
        PlayerPrefs.Save();
        string savedPrefs = PlayerPrefs.Path;

        // The next run: the alarms come back from the prefs file.
        Helpers.NewScene();
        PlayerPrefs.Path = savedPrefs;
        var fired = new List<string>();
        AlarmListner.OnAlarmAction += fired.Add;
        startTimeCounter();
        new GameObject("AlarmListner").AddComponent<AlarmListner>();

        PlayerLoop.Run(3f);

        Assert.Equal(new[] { "starterPackAlarm" }, fired.ToArray());
        Assert.Equal(1, PlayerPrefs.GetInt("StarterPackComplete"));
    }

    [Fact]
    public void AlarmDueDuringPlayIsRaisedAtTheNextCheck()
    {
        PlayerPrefs.SetString("GlobalTimeCounterDay", DateTime.Today.ToString("yyyy-MM-dd"));
        var fired = new List<string>();
        AlarmListner.OnAlarmAction += fired.Add;
        startTimeCounter();
        new GameObject("AlarmListner").AddComponent<AlarmListner>();
        PlayerLoop.Step();

        GlobalTimeCounter.SetAlarm("giftAlarm", DateTime.Now);
        // SetAlarm does not raise a due alarm itself; the listener's next check within 1.1 s does.
        Assert.Empty(fired);
        PlayerLoop.Run(1.1f);

        Assert.Equal(new[] { "giftAlarm" }, fired.ToArray());
        Assert.False(PlayerPrefs.HasKey("StarterPackComplete"));
    }

    [Fact]
    public void NewDayIsRaisedOnceListenersFirstThenTodayLiveBoughtCountIsZeroedAndSaved()
    {
        PlayerPrefs.SetString("GlobalTimeCounterDay", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("TodayLiveBoughtCount", 2);
        ChallengeData.TodayLiveBoughtCount = 2;
        var seenByListeners = new List<int>();
        // The listener records the count it sees when raised, so the 2 asserted below proves
        // listeners run before the count is zeroed.
        AlarmListner.NewDayHasCome += () => seenByListeners.Add(ChallengeData.TodayLiveBoughtCount);

        // Nothing is raised before a listener has asked for a check.
        startTimeCounter();
        PlayerLoop.Run(3f);
        Assert.Empty(seenByListeners);

        new GameObject("AlarmListner").AddComponent<AlarmListner>();
        PlayerLoop.Run(3f);

        Assert.Equal(new[] { 2 }, seenByListeners.ToArray());
        Assert.Equal(0, ChallengeData.TodayLiveBoughtCount);

        // A restart the same day loads the zeroed count: the first purchase costs the base price.
        PlayerPrefs.Save();
        string savedPrefs = PlayerPrefs.Path;
        Helpers.NewScene();
        PlayerPrefs.Path = savedPrefs;
        // The in-memory count is set back to 2, so only LoadAllData reading the saved zero can
        // bring it to 0.
        ChallengeData.TodayLiveBoughtCount = 2;
        CoreDataLoader.LoadAllData();
        Assert.Equal(0, ChallengeData.TodayLiveBoughtCount);
        Assert.Equal(5, CoreData.GameModes.Moon.ChallengeData.AttemptsPrice.Money);
    }
}
