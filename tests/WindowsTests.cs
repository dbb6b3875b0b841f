/*
 * Tests the game's pop-up windows by building each one from bare GameObjects, tapping its buttons
 * and checking balances, game state, analytics and displayed texts. newGame resets the scene,
 * analytics, splash manager, currencies and game mode before each test. Small helpers create
 * components, wire private fields through Set and read back what meshes show. failedRun plays a
 * short run to a checkpoint and then an empty tank, so the level-end splash opens its checkpoint
 * screen. giftSplash builds a gift window with a 0.2 s close fade, so queued gifts can be stepped
 * through with PlayerLoop frames.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using RC;
using RC.Currency;
using RC.DataItem;
using RC.Level;
using RC.RoverPart;
using RC.UI;
using RC2;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using Analytics = RC.SDK.Analytics;

public class WindowsTests
{
    const CurrencyType Crystals = CurrencyType.CRYSTALS;
    const CurrencyType Coins = CurrencyType.COINS;

    static int balance(CurrencyType type) { return CurrencyManager.GetCurrency(type).Balance; }

    /// <summary>
    /// Creates a named GameObject, optionally parented, and returns the new T component; most
    /// window fields below are filled this way.
    /// </summary>
    static T add<T>(string name, Component parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A ShadowTextMesh has both tk2dTextMesh children wired here; shown reads only the main one.
    /// </summary>
    static ShadowTextMesh text(Component parent)
    {
        var t = add<ShadowTextMesh>("text", parent);
        return t.Set("mainMesh", add<tk2dTextMesh>("main", t)).Set("shadowMesh", add<tk2dTextMesh>("shadow", t));
    }

    /// <summary>
    /// The SimpleBtn goes on the tk2dUIItem's own GameObject because click looks the item up with
    /// GetComponent on that object.
    /// </summary>
    internal static SimpleBtn button(Component parent)
    {
        var item = add<tk2dUIItem>("button", parent);
        return item.gameObject.AddComponent<SimpleBtn>().Set("label", text(item));
    }

    /// <summary> A tap on the button's tk2dUIItem. </summary>
    static void click(object button) { ((Component)button).GetComponent<tk2dUIItem>().SimulateClick(); }

    static string shown(object text) { return ((ShadowTextMesh)text).MainMesh.CommittedText; }

    static string mesh(object textMesh) { return ((tk2dTextMesh)textMesh).text; }

    /// <summary>
    /// This checks activeSelf, not activeInHierarchy, so a button counts as shown even while its
    /// window is closed.
    /// </summary>
    static bool active(object component) { return ((Component)component).gameObject.activeSelf; }

    /// <summary> A fresh scene, a profile with these crystals and coins, analytics and a ready test video. </summary>
    static void newGame(int crystals, int coins = 0)
    {
        Helpers.NewScene();
        Analytics.InitAnalytics(add<Analytics>("Analytics"));
        Analytics.Events.Clear();
        SplashManager.Init(add<SplashManager>("SplashManager"));
        // Videos count as ready by default. Tests that switch this off either restore it or rely
        // on the next newGame.
        RC.SDK.MobMediationSDK.VideoReady = true;
        // Clearing first leaves exactly the given crystals and coins, with every other currency at
        // zero.
        CurrencyManager.ClearAllCurrency();
        CurrencyManager.SetMoney(crystals, Crystals);
        CurrencyManager.SetMoney(coins, Coins);
        CoreData.gameMode = CoreData.GameModes.Normal;
        CoreData.gameState = CoreData.GameState.mainMenu;
    }

    static SplashLevelEnded levelEndSplash()
    {
        // The splash is created inactive and registered on a new SplashController, so it stays
        // closed until the game controller opens it.
        var splashes = add<SplashController>("SplashController");
        var go = new GameObject("SplashLevelEnded");
        go.SetActive(false);
        var splash = go.AddComponent<SplashLevelEnded>();
        // One statement both stores the splash in splashLevelEnded and returns it, with its
        // adButton wired.
        return splashes.splashLevelEnded = splash.Set("adButton", button(splash));
    }

    /// <summary>
    /// A run that takes a checkpoint with 40 fuel at 120 m (2 crystals: 50 m before the rover), then runs dry
    /// at 300 m; the game controller opens the level-end splash with its checkpoint screen.
    /// </summary>
    static CheckpointLevelEnd failedRun(int crystals, bool takeCheckpoint = true)
    {
        newGame(crystals);
        RoverImpact.AllRoverParts.Clear();
        // Two active wheel_base parts at the checkpoint. The crystal test clears this dictionary
        // and expects the restart to bring the count back to 2.
        RoverImpact.countOfActivePart = new Dictionary<CoreDataShop.PartType, int> { { CoreDataShop.PartType.wheel_base, 2 } };
        BaseLoot.allCollectedLootsList.Clear();
        // Level 3 with 40 fuel out of an 80 limit at 120 m; a checkpoint restart must restore
        // exactly these values.
        CoreData.CurrentLevel = new LevelParam { levelID = 3, energy = 40, energyRealLimit = 80, mileage = 120 };
        CoreData.gameState = CoreData.GameState.gameRuning;
        var game = new GameObject("GameController");
        game.SetActive(false);
        game.AddComponent<GameController>().Set("carContainer", new GameObject("rover").transform);
        game.SetActive(true);

        // CheckPoint finds its place through checkpointSettings.gizmoCenter, which is this
        // transform at x 100.
        var gizmo = new GameObject("gizmo").transform;
        gizmo.position = new Vector3(100, 0, 0);
        var checkPoint = new GameObject("CheckPoint");
        checkPoint.SetActive(false);
        checkPoint.AddComponent<CheckPoint>().Set("checkPointLamp", add<tk2dSprite>("lamp")).Set("ckeckPointTextMesh", add<tk2dTextMesh>("text"))
            .checkpointSettings = new CheckpointSettings { gizmoCenter = gizmo };
        checkPoint.SetActive(true);

        SplashLevelEnded splash = levelEndSplash();
        var screen = add<CheckpointLevelEnd>("CheckpointLevelEnd", splash);
        screen.Set("adButton", button(screen)).Set("adButtonText", text(screen)).Set("adButtonTextIcon", add<tk2dSprite>("icon", screen))
            .Set("circleBar", add<CircleBar>("bar", screen)).Set("counterText", text(screen))
            .Set("item", add<tk2dUIItem>("close", screen)).Set("crystalsButton", button(screen));
        splash.Set("checkpointLevelEnd", screen);

        PlayerLoop.Step();
        if (takeCheckpoint)
            checkPoint.SendMessage("OnTriggerEnter2D", add<BoxCollider2D>("cabin"));
        // Past the checkpoint the run reaches 300 m with an empty tank, and fuelEmpty ends it.
        CoreData.CurrentLevel.energy = 0;
        CoreData.CurrentLevel.mileage = 300;
        CoreData.gameState = CoreData.GameState.fuelEmpty;
        // The game controller opens the splash two seconds after the run ends, so 2.1 s of frames
        // covers it.
        PlayerLoop.Run(2.1f);
        Assert.True(splash.gameObject.activeSelf);
        return screen;
    }

    static MessageBox messageBox()
    {
        var box = add<MessageBox>("MessageBox");
        return box.Set("missingText", add<tk2dTextMesh>("missing", box)).Set("priceText", add<tk2dTextMesh>("price", box))
            .Set("btnBuy", button(box)).Set("btnClose", button(box));
    }

    [Fact]
    public void CrystalsButtonRestartsTheRunFromTheCheckpoint()
    {
        CheckpointLevelEnd screen = failedRun(10);
        Assert.Equal("2" + TextPresets.CRYSTALS, shown(((SimpleBtn)screen.Get("crystalsButton")).Get("label")));
        Assert.Equal("10", shown(screen.Get("counterText")));
        Assert.True(active(screen.Get("adButton")));
        // The parts are cleared and a hidden battery is added as loot gathered after the
        // checkpoint. The restart must undo both: the parts go back to 2 and the battery is active
        // again.
        RoverImpact.countOfActivePart.Clear();
        var battery = add<Loot>("battery").Set("lootTypeCash", BaseLoot.LootType.Battary).Set("icon", add<tk2dSprite>("icon")).Set("glow", add<tk2dSprite>("glow"));
        battery.gameObject.SetActive(false);
        BaseLoot.allCollectedLootsList.Add(battery); // picked up after the checkpoint
        int resets = 0;
        CheckpointLevelEnd.OnReset += () => resets++;

        click(screen.Get("crystalsButton"));
        Assert.Equal(1, resets);
        Assert.True(active(battery));
        Assert.Equal(2, RoverImpact.GetCountOfActivePart(CoreDataShop.PartType.wheel_base));
        // 10 crystals minus the price of 2 leaves 8.
        Assert.Equal(8, balance(Crystals));
        Assert.Equal(CoreData.GameState.restartFromCheckpoint, CoreData.gameState);
        Assert.Equal(40f, CoreData.CurrentLevel.energy);
        Assert.Equal(120f, CoreData.CurrentLevel.mileage);
        Assert.Equal(1, CoreData.CurrentLevel.CountOfUsingCheckpoint);
    }

    [Fact]
    public void TooFewCrystalsPauseTheCountdownUntilTheMessageBoxIsDiscardedAndCloseOrTheTimeEndsIt()
    {
        // One crystal is short of the 2-crystal price, so the tap opens the message box instead of
        // charging.
        CheckpointLevelEnd screen = failedRun(1);
        MessageBox box = messageBox();
        var bar = (CircleBar)screen.Get("circleBar");

        click(screen.Get("crystalsButton"));
        Assert.True(box.gameObject.activeSelf);
        // The bar angle is sampled with the box open. A second later it is unchanged, so the
        // countdown is paused.
        float angle = bar.AngleLength;
        PlayerLoop.Run(1f);
        Assert.Equal(angle, bar.AngleLength);

        // Discarding the box with btnClose resumes the countdown and leaves the balance and the
        // fuelEmpty state untouched.
        click(box.Get("btnClose"));
        PlayerLoop.Run(1f);
        Assert.InRange(bar.AngleLength, angle + 30, angle + 42); // a second of ten is 36 degrees
        Assert.Equal(1, balance(Crystals));
        Assert.Equal(CoreData.GameState.fuelEmpty, CoreData.gameState);

        // The close tap on item ends the offer, and by the next frame the bar is a full 360
        // degrees.
        click(screen.Get("item"));
        PlayerLoop.Step();
        Assert.Equal(360f, bar.AngleLength);
        // The offer has ended: a click later takes nothing, after the close tap or once the time runs out.
        CurrencyManager.SetMoney(30, Crystals);
        click(screen.Get("crystalsButton"));
        Assert.Equal(30, balance(Crystals));
        Assert.Equal(CoreData.GameState.fuelEmpty, CoreData.gameState);

        // The second case is a fresh run with 30 crystals left alone for 10 s: 10 × 36 degrees
        // fills the bar, and the later tap must also take nothing.
        screen = failedRun(30);
        PlayerLoop.Run(10f);
        click(screen.Get("crystalsButton"));
        Assert.Equal(30, balance(Crystals));
        Assert.Equal(CoreData.GameState.fuelEmpty, CoreData.gameState);
    }

    [Fact]
    public void CheckpointVideoRestartsTheRunWhenItsRewardArrives()
    {
        CheckpointLevelEnd screen = failedRun(0);
        click(screen.Get("adButton"));
        // The video reward is not granted on the tap; it arrives in the following frame.
        Assert.Equal(CoreData.GameState.fuelEmpty, CoreData.gameState);

        PlayerLoop.Step();
        Assert.Equal(CoreData.GameState.restartFromCheckpoint, CoreData.gameState);
        Assert.Equal(40f, CoreData.CurrentLevel.energy);
        Assert.Equal(1, CoreData.CurrentLevel.CountOfUsingCheckpoint);
        Assert.Contains("finish_watch_ad(SplashLevelEnded, rewarded, checkpoint, 0)", Analytics.Events);
    }

    [Fact]
    public void WithoutATakenCheckpointTheScreenShowsZeroAndIgnoresClicks()
    {
        // With takeCheckpoint false the cabin never touches the checkpoint. The screen then counts
        // 0 and its bar is already full at 360.
        CheckpointLevelEnd screen = failedRun(10, false);
        PlayerLoop.Run(1f);
        Assert.Equal("0", shown(screen.Get("counterText")));
        Assert.Equal(360f, ((CircleBar)screen.Get("circleBar")).AngleLength);

        // Neither button charges or restarts, even with 10 crystals and a ready video.
        click(screen.Get("crystalsButton"));
        click(screen.Get("adButton"));
        PlayerLoop.Step();
        Assert.Equal(10, balance(Crystals));
        Assert.Equal(CoreData.GameState.fuelEmpty, CoreData.gameState);
    }

    [Fact]
    public void LevelEndSplashOffersTheFailedRunsVideoAndItsRewardComesOnce()
    {
        newGame(0);
        SplashLevelEnded splash = levelEndSplash();
        var adButton = (SimpleBtn)splash.Get("adButton");
        // One death from an empty tank and an 80 fuel limit: a refuel must restore 80 and clear
        // that death count.
        CoreData.CurrentLevel = new LevelParam { energyRealLimit = 80, totalDeathsByGazoline = 1 };
        var game = new GameObject("GameController");
        game.SetActive(false);
        game.AddComponent<GameController>().Set("carContainer", new GameObject("rover").transform);
        game.SetActive(true);
        // The game controller opens the splash two seconds after the run ends; true when the ad button shows.
        Func<CoreData.GameState, bool> endRun = state =>
        {
            // Each call closes the splash, runs one frame in play, and then sets the given end
            // state so the controller reopens the splash.
            splash.CloseSplash();
            CoreData.gameState = CoreData.GameState.gameRuning;
            PlayerLoop.Step();
            CoreData.gameState = state;
            PlayerLoop.Run(2.1f);
            Assert.True(splash.gameObject.activeSelf);
            return active(adButton);
        };
        try
        {
            CoreData.REFUEL_COEF = 0; // the roll (1..99) never wins the refuel, and an empty tank gets no coins
            Assert.False(endRun(CoreData.GameState.fuelEmpty));
            // Raised to 99, the coefficient lets the refuel offer show on the ad button.
            CoreData.REFUEL_COEF = 99;
            Assert.True(endRun(CoreData.GameState.fuelEmpty));
            Assert.Equal("REFUEL THE ROVER", shown(adButton.Get("label")));
            // The refuel is granted on the tap itself: the splash closes, fuel is back at the 80
            // limit, and play resumes through returnToGame.
            click(adButton);
            Assert.False(splash.gameObject.activeSelf);
            Assert.Equal(80f, CoreData.CurrentLevel.energy);
            Assert.Equal(1, CoreData.CurrentLevel.countOfRefuel);
            Assert.Equal(0, CoreData.CurrentLevel.totalDeathsByGazoline);
            Assert.Equal(CoreData.GameState.returnToGame, CoreData.gameState);

            // A pilotDown ending offers 100 free coins instead, and they are credited on the tap.
            Assert.True(endRun(CoreData.GameState.pilotDown));
            Assert.Equal("GET FREE COINS\n100" + TextPresets.COINS, shown(adButton.Get("label")));
            click(adButton);
            Assert.Equal(100, balance(Coins));

            // With no video ready the ad button stays hidden, and a tap adds no further coins.
            RC.SDK.MobMediationSDK.VideoReady = false;
            Assert.False(endRun(CoreData.GameState.pilotDown));
            click(adButton);
            Assert.Equal(100, balance(Coins));
        }
        finally
        {
            // finally puts both shared statics back whatever the assertions did.
            CoreData.REFUEL_COEF = 50;
            RC.SDK.MobMediationSDK.VideoReady = true;
        }
    }

    static NoDailyLivesMessage noLivesWindow()
    {
        var window = add<NoDailyLivesMessage>("NoDailyLivesMessage");
        return window.Set("btnWatchVideo", button(window)).Set("btnPay", button(window)).Set("iconOfAttempts", add<tk2dSprite>("icon", window))
            .Set("currencyTextMesh", add<tk2dTextMesh>("price", window)).Set("countLifeMesh", add<tk2dTextMesh>("lives", window));
    }

    [Fact]
    public void NoDailyLivesPaymentAddsAttemptsAndStartsTheGame()
    {
        newGame(20);
        // Zero lives bought today makes the window quote the first-purchase price of 5, and zero
        // Moon attempts means none are left.
        ChallengeData.TodayLiveBoughtCount = 0;
        CoreData.gameMode = CoreData.GameModes.Moon;
        RC.GameMode.IDataOfGameMode data = CoreData.gameMode.Data;
        data.Attempts = 0;
        NoDailyLivesMessage window = noLivesWindow();

        window.ShowMessage();
        Assert.Equal(301, ((tk2dSprite)window.Get("iconOfAttempts")).spriteId);
        Assert.Equal("5#", mesh(window.Get("currencyTextMesh")));
        Assert.Equal("+3", mesh(window.Get("countLifeMesh")));

        // Paying takes 5 crystals (20 down to 15), grants 3 attempts, closes the window and starts
        // the game.
        click(window.Get("btnPay"));
        Assert.Equal(3, data.Attempts);
        Assert.Equal(15, balance(Crystals));
        Assert.False(window.gameObject.activeSelf);
        Assert.Equal(CoreData.GameState.startGame, CoreData.gameState);
    }

    [Fact]
    public void NoDailyLivesWithoutAVideoCentresPayAndAVideoRewardAddsAttempts()
    {
        newGame(0);
        CoreData.gameMode = CoreData.GameModes.Moon;
        CoreData.gameMode.Data.Attempts = 0;
        NoDailyLivesMessage window = noLivesWindow();
        var pay = (SimpleBtn)window.Get("btnPay");
        // Pay starts off-centre at (2, -1) so its move can be seen.
        pay.transform.localPosition = new Vector3(2, -1, 0);
        // Without a video the watch button hides and pay moves to x 0, keeping its y of -1.
        RC.SDK.MobMediationSDK.VideoReady = false;
        window.ShowMessage();
        Assert.False(active(window.Get("btnWatchVideo")));
        Assert.Equal(0f, pay.transform.localPosition.x);
        Assert.Equal(-1f, pay.transform.localPosition.y);
        window.CloseSplash();

        // Shown again with a video, pay is back at x 2, so the window keeps its first position to
        // restore.
        RC.SDK.MobMediationSDK.VideoReady = true;
        window.ShowMessage();
        Assert.True(active(window.Get("btnWatchVideo")));
        Assert.Equal(2f, pay.transform.localPosition.x);
        // The video reward adds the 3 attempts a frame after the tap and then starts the game.
        click(window.Get("btnWatchVideo"));
        Assert.Equal(0, CoreData.gameMode.Data.Attempts);
        PlayerLoop.Step();
        Assert.Equal(3, CoreData.gameMode.Data.Attempts);
        Assert.Equal(CoreData.GameState.startGame, CoreData.gameState);
    }

    [Fact]
    public void RateMeAsksFirstThenSendsToTheStoreOrToFeedbackAndCountsEachClose()
    {
        newGame(0);
        var rateMe = add<RateMe>("RateMe");
        foreach (string btn in new[] { "btn_I_Do", "btn_I_dont_mind", "btn_Great", "btn_NeedImprovements" })
            rateMe.Set(btn, button(rateMe));
        rateMe.Set("messageTextCaption", add<tk2dTextMesh>("caption", rateMe)).Set("messageText", add<tk2dTextMesh>("message", rateMe));
        // The close count lives in the shared profile, so it is read first and the assertions
        // compare against it.
        int closes = CoreData.MainData.CountOfClosingRateMeSplash;
        RC.SDK.HelpshiftSDK.Requests.Clear();

        // Opening does not count as a close. It shows the question caption and btn_Great, while
        // btn_I_Do stays hidden.
        rateMe.OpenSplash();
        Assert.True(rateMe.gameObject.activeSelf);
        Assert.Equal(closes, CoreData.MainData.CountOfClosingRateMeSplash);
        Assert.Equal("Do you like the game?", mesh(rateMe.Get("messageTextCaption")));
        Assert.True(active(rateMe.Get("btn_Great")));
        Assert.False(active(rateMe.Get("btn_I_Do")));

        // Great leads to the next question; agreeing through btn_I_dont_mind closes the splash,
        // counts one close, sets CountOfRacing to -1 and opens the rating URL last.
        click(rateMe.Get("btn_Great"));
        Assert.False(active(rateMe.Get("btn_Great")));
        click(rateMe.Get("btn_I_dont_mind"));
        Assert.False(rateMe.gameObject.activeSelf);
        Assert.Equal(closes + 1, CoreData.MainData.CountOfClosingRateMeSplash);
        Assert.Equal(-1, CoreData.MainData.CountOfRacing);
        Assert.Equal(URLPresets.GooglePlay_Rate_RoverCraft, Application.OpenedURLs[Application.OpenedURLs.Count - 1]);

        // The other answer: NeedImprovements followed by btn_I_dont_mind requests one help
        // conversation, grants 250 coins and counts a second close.
        rateMe.OpenSplash();
        Assert.True(active(rateMe.Get("btn_NeedImprovements")));
        click(rateMe.Get("btn_NeedImprovements"));
        click(rateMe.Get("btn_I_dont_mind"));
        Assert.Equal(250, balance(Coins));
        Assert.Equal(new[] { "ShowConversation" }, RC.SDK.HelpshiftSDK.Requests);
        Assert.Equal(closes + 2, CoreData.MainData.CountOfClosingRateMeSplash);
    }

    [Fact]
    public void StopAdsOfferCloneShowsTheCrystalSackAndClosesOnTheStoresAnswer()
    {
        newGame(0);
        // The scene's offer acts as a template. Instantiate clones it under the given parent,
        // shows the clone and leaves the template hidden.
        var template = add<StopADSOffer>("StopADSOffer");
        template.Set("btnBuy", button(template)).Set("btnText", add<tk2dTextMesh>("price", template)).Set("titleText", text(template))
            .Set("annotationText", add<tk2dTextMesh>("note", template)).Set("titleIcon", add<tk2dSprite>("icon", template));
        var menu = new GameObject("menu").transform;

        StopADSOffer offer = StopADSOffer.Instantiate(new Vector3(0, 3, 0), menu);
        Assert.NotSame(template, offer);
        Assert.False(template.gameObject.activeSelf);
        Assert.True(offer.gameObject.activeSelf);
        Assert.Same(menu, offer.transform.parent);
        Assert.Equal("600" + TextPresets.CRYSTALS + " +", shown(offer.Get("titleText")));
        Assert.Equal("Ads will be removed", mesh(offer.Get("annotationText")));

        // The buy tap closes the clone at once, and no crystals are credited here; the balance
        // stays 0.
        click(offer.Get("btnBuy"));
        Assert.False(offer.gameObject.activeSelf);
        Assert.Equal(0, balance(Crystals));
    }

    [Fact]
    public void XmasOfferShowsOnceInTheMainMenuWhileTheEventRunsAndOpensTheEventPage()
    {
        newGame(0);
        // The real event item is kept here and restored in finally, since the test replaces this
        // static.
        SpecialEventItem xmas = CoreDataShop.Xmas2016EventItem;
        var pages = add<Pages>("Pages");
        pages.MainMenu = new GameObject("MainMenu");
        pages.XmasEvent = new GameObject("XmasEvent");
        pages.XmasEvent.SetActive(false);
        // MainMenu is made the current page before the offer is asked to show.
        PageController.MoveToPageFunc(pages.MainMenu);
        var splashes = add<SplashController>("SplashController");
        var offer = add<XmasEventOffer>("XmasEventOffer");
        offer.Set("btn_open", button(offer)).splashName = SplashController.SplashNames.XmasEventOffer;
        splashes.Set("splashes", new BaseWindow[] { offer });
        try
        {
            // With the stored event item the offer does not show. An event running from yesterday
            // to tomorrow makes it show once, and a second call returns false while it is open.
            Assert.False(XmasEventOffer.ShowXmasEventOffer());
            CoreDataShop.Xmas2016EventItem = new SpecialEventItem("Xmas2016", DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), 20);
            Assert.True(XmasEventOffer.ShowXmasEventOffer());
            Assert.True(offer.gameObject.activeSelf);
            Assert.True(splashes.HasOpenedSplases);
            Assert.False(XmasEventOffer.ShowXmasEventOffer());

            // btn_open closes the offer, leaves no splash open and moves to the event page, hiding
            // the main menu.
            click(offer.Get("btn_open"));
            Assert.False(offer.gameObject.activeSelf);
            Assert.False(splashes.HasOpenedSplases);
            Assert.Equal(Pages.Id.XmasEvent, PageController.CurrentPage);
            Assert.False(pages.MainMenu.activeSelf);
            Assert.True(pages.XmasEvent.activeSelf);
        }
        finally
        {
            CoreDataShop.Xmas2016EventItem = xmas;
        }
    }

    [Fact]
    public void TrophyTaskNotificationFillsItsTextsGrantsTheExperienceAndOpens()
    {
        newGame(0);
        var note = add<TrophyTskNotification>("TrophyTskNotification");
        foreach (string mesh in new[] { "messageTitle", "messageText", "completedText" })
            note.Set(mesh, add<tk2dTextMesh>(mesh, note));
        // The total is read first; ShowNotificationBox must add the 30 from the task's
        // ExperienceItem.
        int experience = ExperienceManager.ExperienceTotal;

        // The task key task_buy_first_part must come out as its quoted text, with the trophy name
        // as the title.
        note.ShowNotificationBox(new TrophyData(1, "Rookie", "trophy_rookie"),
            new BaseTrophyTask(CoreDataShop.TrophyTask.buy_first_part, "task_buy_first_part", new ExperienceItem(30)));
        Assert.Equal("Rookie", ((tk2dTextMesh)note.Get("messageTitle")).CommittedText);
        Assert.Equal("\"Buy your first part\"", ((tk2dTextMesh)note.Get("messageText")).CommittedText);
        Assert.Equal("TASK COMPLETED", ((tk2dTextMesh)note.Get("completedText")).CommittedText);
        Assert.Equal(experience + 30, ExperienceManager.ExperienceTotal);
        Assert.True(note.gameObject.activeSelf);
    }

    /// <summary> A gift splash whose DOEOpeningClosing closes it with a 0.2 s fade, as set in the inspector. </summary>
    static T giftSplash<T>() where T : SplashBase
    {
        // DOEOpeningClosing drives opening and closing, and its OnClose event restarts a 0.2 s
        // linear fade.
        var go = new GameObject(typeof(T).Name);
        var tweens = go.AddComponent<DOEOpeningClosing>();
        tweens.OnOpen = new UnityEvent();
        tweens.OnClose = new UnityEvent();
        tweens.HasOnClose = true;
        var fade = add<DOEAnimation>("panel", tweens);
        fade.animationType = DOTweenAnimationType.Fade;
        fade.target = fade.gameObject.AddComponent<tk2dSprite>();
        fade.duration = 0.2f;
        fade.easeType = Ease.Linear;
        // With autoPlay and autoKill both off, the tween stays idle until restarted and survives
        // completion, so every close can replay it.
        fade.autoPlay = false;
        fade.autoKill = false;
        fade.isValid = true;
        // The listener is wired persistently, as the inspector would wire it, so each close plays
        // the fade; this is why callers run 0.3 s of frames after a tap.
        tweens.OnClose.AddPersistentListener(fade, "DOERestart");
        T splash = go.AddComponent<T>();
        splash.tweenManager = tweens;
        return splash.Set("titleText", text(splash)).Set("titleTextWidth", 20f).Set("partIcon", add<tk2dSprite>("icon", splash))
            .Set("okBtn", button(splash)).Set("countText", text(splash));
    }

    [Fact]
    public void GiftQueueSkipsNoneShowsThePartThenTheCoinsThenClosesAndBothAreHeld()
    {
        newGame(0, 10);
        // Part data is loaded and owned parts are cleared so the cabin count can be checked
        // afterwards.
        CoreDataAssetLoader.loadPartsAsset();
        GamePartData.UserParts.Clear();
        SplashGift splash = giftSplash<SplashGift>();
        // The queue holds an unknown id 999, which the queue skips, then the cabin part, then 50
        // coins under id 7.
        splash.Clear().AddLast(new SplashGift.Gift(999, null)).AddLast(new SplashGift.Gift((int)CoreDataShop.PartType.cabin, null))
            .AddLast(new SplashGift.Gift(7, "50 coins", Coins, 50, null));

        splash.OpenSplash();
        Assert.Equal("Cabin", shown(splash.titleText));
        Assert.Equal((int)CoreDataShop.PartType.cabin, splash.partIcon.spriteId);
        Assert.False(splash.countText.gameObject.activeSelf);

        click(splash.okBtn);
        Assert.Equal("Cabin", shown(splash.titleText)); // the next gift waits for the close tween
        // 0.3 s covers the 0.2 s fade, after which the splash stays open with the coins gift and
        // its count.
        PlayerLoop.Run(0.3f);
        Assert.True(splash.gameObject.activeSelf);
        Assert.Equal("50 coins", shown(splash.titleText));
        Assert.Equal("50", shown(splash.countText));

        click(splash.okBtn);
        PlayerLoop.Run(0.3f);
        Assert.False(splash.gameObject.activeSelf);
        // Both gifts are held once the queue ends: one cabin owned, and coins of 10 + 50 = 60.
        Assert.Equal(1, GamePartData.UserParts[CoreDataShop.PartType.cabin]);
        Assert.Equal(60, balance(Coins));

        // Only a None gift: the close asked while it opens stands.
        splash.Clear().AddLast(new SplashGift.Gift(999, null)).OpenSplash();
        PlayerLoop.Run(0.3f);
        Assert.False(splash.gameObject.activeSelf);
    }

    [Fact]
    public void LotteryPrizeGrantsAndLogsTheFirstPrizeAndDropsTheRest()
    {
        newGame(0, 10);
        CoreDataAssetLoader.loadEquipmentAsset();
        CoreDataShop.ListPurchasedEquipmentId.Clear();
        SplashLotteryPrize splash = giftSplash<SplashLotteryPrize>();
        splash.lotteryCoinsTextMesh = text(splash);
        // Equipment 121 is the first prize, followed by 50 coins that must never be credited.
        splash.Clear().AddLast(new SplashLotteryPrize.Gift(121, null))
            .AddLast(new SplashLotteryPrize.Gift(7, "50 coins", Coins, 50, null));

        splash.OpenSplash();
        Assert.Equal(121, splash.partIcon.spriteId);
        click(splash.okBtn);
        PlayerLoop.Run(0.3f);
        Assert.False(splash.gameObject.activeSelf);
        // Only the first prize is granted and logged: 121 is purchased, coins stay at 10, and one
        // use_ticket event is recorded.
        Assert.Equal(new[] { 121 }, CoreDataShop.ListPurchasedEquipmentId);
        Assert.Equal(10, balance(Coins));
        Assert.Contains("use_ticket(121, 1)", Analytics.Events);
    }
}
