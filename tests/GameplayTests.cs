/*
 * Tests the level scene's gameplay components by building each object inactive, setting its fields
 * and then activating it. Physics and renderer callbacks are sent with SendMessage, and frames are
 * stepped with PlayerLoop. The components exchange data mostly through shared statics, such as
 * CoreData's current level, mode and state, CarBlackBox's figures, and the loot and checkpoint
 * events. NewRun therefore resets those statics before each test. Tests that swap a static event,
 * delegate or event list restore it in a finally block, so a failing assertion cannot leak the
 * change into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using RC;
using RC.CarElement;
using RC.Fx;
using RC.Level;
using RC.Trigger;
using RC.UI;
using RC.Ui;
using UnityEngine;
using Xunit;
using State = RC.CoreData.GameState;

/// <summary>
/// Gameplay: the level scene's components built as the scene holds them, physics and renderer
/// messages sent with SendMessage, frames stepped with PlayerLoop.
/// </summary>
public class GameplayTests
{
    #region scene

    static LevelParam NewRun()
    {
        Helpers.NewScene();
        // energyRealLimit 8 is the level the battery test expects a refill to reach. The energy
        // starts at 5.
        CoreData.CurrentLevel = new LevelParam { energyRealLimit = 8 };
        CoreData.CurrentLevel.energy = 5;
        CoreData.gameMode = CoreData.GameModes.Normal;
        CoreData.gameState = State.gameRuning;
        CoreData.COINS_TO_CRYSTAL_COEF = 30;
        // Clears the black box's static speed, altitude and flight figures left by an earlier
        // test.
        CarBlackBox.ClearAllStats();
        return CoreData.CurrentLevel;
    }

    /// <summary>An inactive object: its components get their fields before Awake, as a loaded scene's do.</summary>
    static GameObject Go(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static GameObject On(GameObject go)
    {
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Left active. Tests vary only the name and layer, and those are what the receivers react to.
    /// </summary>
    static Collider2D Collider(string name, int layer = 0)
    {
        var go = new GameObject(name);
        go.layer = layer;
        return go.AddComponent<BoxCollider2D>();
    }

    static ContactPoint2D Contact(Collider2D incoming, Collider2D own)
    {
        // Zero point and normal; only the two colliders matter to the receivers tested.
        return new ContactPoint2D(incoming, own, new Vector2(), new Vector2());
    }

    static Collision2D Hit(Collider2D incoming, Collider2D own)
    {
        return new Collision2D(Contact(incoming, own));
    }

    static GameObject Cabin(float x, float y)
    {
        var cabin = Go("Cabin", x, y);
        // The velocity is read back by the black box as speedVector.
        cabin.AddComponent<Rigidbody2D>().velocity = new Vector2(10, -1);
        cabin.AddComponent<CarBlackBox>();
        return On(cabin);
    }

    static void MoveTo(GameObject cabin, float x)
    {
        cabin.transform.position = new Vector3(x, 0);
        // One step lets the black box see the new position.
        PlayerLoop.Step();
    }

    static GameController Controller(Transform car)
    {
        var go = Go("GameController");
        var controller = go.AddComponent<GameController>().Set("carContainer", car);
        On(go);
        return controller;
    }

    static SplashLevelEnded Splashes()
    {
        var controller = Go("SplashController");
        var levelEnd = Go("SplashLevelEnded", 0, 0, controller.transform);
        var splash = levelEnd.AddComponent<SplashLevelEnded>();
        splash.Set("adButton", WindowsTests.button(splash));
        controller.AddComponent<SplashController>().splashLevelEnded = splash;
        On(controller);
        return splash;
    }

    static void Audio()
    {
        CoreDataOptions.soundEffectActive = true;
        var go = new GameObject("AudioManager");
        var clips = new[] { "Control_loop", "Loot_checkpoint", "Part_hithead", "Loot_Battary" }
            .Select(n => new AudioClip { name = n }).ToArray();
        // The clip names are the ones the tests look for in Played.
        AudioManager.InitAudio(go.AddComponent<AudioManager>().Set("clips", clips));
    }

    static List<string> Played()
    {
        // Collects every clip played by the AudioSources on the manager. A clip played twice
        // appears twice, which Assert.Single relies on.
        return AudioManager.Instance.gameObject.GetComponents<AudioSource>().SelectMany(s => s.PlayedClips).Select(c => c.name).ToList();
    }

    static GameObject Loot(BaseLoot.LootType type, float x, string id = "", Component region = null)
    {
        var go = Go("Loot", x, 2);
        var glow = Go("Glow", x, 2, go.transform).AddComponent<tk2dSprite>();
        var coins = Go("Coins", x, 2, go.transform).AddComponent<tk2dTextMesh>();
        go.AddComponent<Loot>().Set("lootTypeCash", type).Set("icon", go.AddComponent<tk2dSprite>()).Set("glow", glow)
            .Set("coinsCoutMesh", coins).Set("id", id).Set("region", region)
            .Set("indicationDistanceX", 10f).Set("indicationDistanceMaxY", 3f).Set("indicationDistanceMinY", 1f);
        On(glow.gameObject);
        return On(go);
    }

    static tk2dTextMesh CoinsText(GameObject loot)
    {
        return (tk2dTextMesh)loot.GetComponent<Loot>().Get("coinsCoutMesh");
    }

    #endregion

    [Fact]
    public void BlackBox_PublishesTelemetryEachFixedStep_AndTheFiguresReset()
    {
        NewRun();
        var cabin = Cabin(10, 6);
        // The first step records the cabin. ResetPrevCabinPosition makes the next step measure
        // from here.
        PlayerLoop.Step();
        CarBlackBox.ResetPrevCabinPosition();

        cabin.transform.position = new Vector3(10.4f, 6);
        PlayerLoop.Step();
        // A 0.4 unit move in one step reads as speed 36, and altitude and velocity are published
        // in the same step. Moving back reads as -36, so the sign follows the direction along x.
        Assert.Equal(36f, CarBlackBox.exactSpeed, 3);
        Assert.Equal(10.4f, CarBlackBox.cabinTransformPosition.x);
        Assert.Equal(3f, CarBlackBox.altitude);
        Assert.Equal(3f, CoreData.CurrentLevel.altitude);
        Assert.Equal(new Vector3(10, -1, 0), CarBlackBox.speedVector);

        cabin.transform.position = new Vector3(10f, 6);
        PlayerLoop.Step();
        Assert.Equal(-36f, CarBlackBox.exactSpeed, 3);

        CarBlackBox.ClearAllStats();
        Assert.Equal(0f, CarBlackBox.exactSpeed);
        Assert.Equal(0f, CarBlackBox.altitude);
        CarBlackBox.ResetPrevCabinPosition();
        PlayerLoop.Step();
        // After the reset, a step with no movement reads speed 0.
        Assert.Equal(0f, CarBlackBox.exactSpeed);
    }

    [Fact]
    public void BlackBox_CountsOnlyNewGroundWhileRunning_CappedOutsideTheTournament_TimedPer100m()
    {
        var level = NewRun();
        level.maxLevelLenght = 100;
        Controller(new GameObject("Car").transform);
        var cabin = Cabin(0, 0);
        MoveTo(cabin, 40);
        // Mileage is half the x distance: 40 gives 20. The first move also stores the first time
        // point.
        Assert.Equal(20f, level.mileage);
        Assert.Single(level.RealTimePoint);

        // Moving backwards, and moving while the state is fuelEmpty, add no mileage and no
        // travelled distance.
        MoveTo(cabin, 20);
        CoreData.gameState = State.fuelEmpty;
        MoveTo(cabin, 60);
        Assert.Equal(20f, level.mileage);
        Assert.Equal(20f, level.totalDistanceTravelled);

        CoreData.gameState = State.gameRuning;
        MoveTo(cabin, 260);
        // At 260, half is 130, which is capped at the level length of 100 outside the tournament.
        // A second time point marks the 100 reached; 280 adds none.
        Assert.Equal(100f, level.mileage);
        Assert.Equal(100f, level.totalDistanceTravelled);
        Assert.Equal(2, level.RealTimePoint.Count);
        MoveTo(cabin, 280);
        Assert.Equal(2, level.RealTimePoint.Count);

        CoreData.gameMode = CoreData.GameModes.Tournament;
        MoveTo(cabin, 400);
        // Tournament mode lifts the cap: 400 gives 200, and a third time point is added.
        Assert.Equal(200f, level.mileage);
        Assert.Equal(new[] { 0, 0.06, 0.1 }, level.RealTimePoint.Select(t => Math.Round(t, 3))); // LevelStopwatch from GameController.Start
    }

    [Fact]
    public void BlackBox_TimesFlightsBetweenContacts_KeepingTheLongest()
    {
        var level = NewRun();
        Cabin(0, 0);
        PlayerLoop.Run(1f);
        // With no wheel contact ever made, no flight is timed.
        Assert.Equal(0f, CarBlackBox.flightTime);

        var wheel = On(Go("Wheel"));
        wheel.AddComponent<Part>();
        var touch = Hit(Collider("Ground"), wheel.AddComponent<BoxCollider2D>());
        // One flight: leave the ground, wait, land, then one step so the landing is recorded.
        Action<float> fly = seconds =>
        {
            wheel.SendMessage("OnCollisionExit2D", touch);
            PlayerLoop.Run(seconds);
            wheel.SendMessage("OnCollisionEnter2D", touch);
            PlayerLoop.Step();
        };
        wheel.SendMessage("OnCollisionEnter2D", touch);
        PlayerLoop.Step();
        wheel.SendMessage("OnCollisionExit2D", touch);
        // Contact followed by leaving the ground starts a flight, which reads 1.2 s while still
        // airborne.
        PlayerLoop.Run(1.2f);
        Assert.Equal(1.2f, CarBlackBox.flightTime, 3);
        wheel.SendMessage("OnCollisionStay2D", touch);
        PlayerLoop.Step();
        // Landing moves the flight into the level, as both its longest flight and its total.
        Assert.Equal(1.2f, level.flightTime, 3);
        Assert.Equal(1.2f, level.totalFlyTime, 3);

        // The test expects a 0.3 s hop to leave the total at 1.2, while a 0.6 s flight adds its
        // full 0.6. The longest flight stays 1.2.
        fly(0.3f);
        Assert.Equal(1.2f, level.totalFlyTime, 3);
        fly(0.6f);
        Assert.Equal(1.2f, level.flightTime, 3);
        Assert.Equal(1.8f, level.totalFlyTime, 3);
    }

    [Fact]
    public void Battery_PickedUpWithAnEmptyTank_FillsItAndTheRunGoesOn()
    {
        var level = NewRun();
        Audio();
        var levelEnd = Splashes();
        Controller(new GameObject("Car").transform);
        Cabin(0, 0);
        var battery = Loot(BaseLoot.LootType.Battary, 30);
        PlayerLoop.Step();
        int empty = 0;
        level.energyIsEmpty += (s, e) => empty++;

        level.energy = 0;
        // Energy hitting 0 and then going below raises energyIsEmpty only once, and the state
        // switches to fuelEmpty.
        level.energy = -1;
        Assert.Equal(1, empty);
        Assert.Equal(State.fuelEmpty, CoreData.gameState);
        PlayerLoop.Step();
        Assert.True(GameController.needActiveSplashEnd);
        // The pickup refills energy to energyRealLimit 8, counts one jerrycan and puts the state
        // back to running. The looping sound plays again.
        battery.SendMessage("OnTriggerEnter2D", Collider("Car"));
        Assert.Equal(8f, level.energy);
        Assert.Equal(1, level.totalJerrycansCollected);
        Assert.Equal(State.gameRuning, CoreData.gameState);
        var sources = AudioManager.Instance.gameObject.GetComponents<AudioSource>();
        Assert.Contains(sources, s => s.loop && s.isPlaying);
        Assert.Contains("Loot_Battary", Played());
        PlayerLoop.Run(3f);
        // 3 s later the level-end splash has not opened, and the taken battery is hidden.
        Assert.False(levelEnd.gameObject.activeSelf);
        Assert.False(battery.activeSelf);

        // The battery is shown again at its spawn height, 2.
        BaseLoot.ActivateLootsOfType(BaseLoot.LootType.Battary);
        Assert.True(battery.activeSelf);
        Assert.Equal(2f, battery.transform.position.y);

        // An empty tank with no battery stops the loop sound, and after 3 s the level-end splash
        // opens.
        level.energy = 0;
        Assert.Equal(2, empty);
        Assert.DoesNotContain(sources, s => s.loop && s.isPlaying);
        PlayerLoop.Run(3f);
        Assert.True(levelEnd.gameObject.activeSelf);
    }

    [Fact]
    public void CheckPoint_IsTakenOnceWhileTheGameRuns()
    {
        var level = NewRun();
        level.energy = 3;
        Audio();
        Controller(new GameObject("Car").transform);
        var go = Go("CheckPoint", 100, 0);
        var lamp = Go("Lamp", 100, 0, go.transform).AddComponent<tk2dSprite>();
        var text = On(Go("Text", 100, 1, go.transform)).AddComponent<tk2dTextMesh>();
        var checkPoint = go.AddComponent<CheckPoint>().Set("checkPointLamp", lamp).Set("ckeckPointTextMesh", text);
        checkPoint.checkpointSettings = new CheckpointSettings();
        On(go);
        int completed = 0;
        CheckPoint.CheckPointAction count = c => completed++;
        // A static event; it is unsubscribed in finally so later tests don't count into it.
        CheckPoint.OnCheckpointCompleted += count;
        try
        {
            PlayerLoop.Step();
            Assert.Equal(0f, text.color.a);
            // Nothing happens while in the main menu.
            CoreData.gameState = State.mainMenu;
            go.SendMessage("OnTriggerEnter2D", Collider("Car"));
            Assert.Equal(0, completed);
            Assert.False(lamp.gameObject.activeSelf);

            CoreData.gameState = State.returnToGame;
            // In returnToGame the trigger completes the checkpoint. The stay message that follows
            // does not complete it a second time.
            go.SendMessage("OnTriggerEnter2D", Collider("Car"));
            go.SendMessage("OnCollisionStay2D", Hit(Collider("Car"), null));
            Assert.Equal(1, completed);
            Assert.True(lamp.gameObject.activeSelf);
            Assert.Equal(1f, text.color.a);
            Assert.Single(Played(), "Loot_checkpoint");
            Assert.Same(checkPoint, CheckPoint.LastTakenCheckpoint);
            // The checkpoint stores the energy at the moment it was taken, 3.
            Assert.Equal(3f, checkPoint.checkpointSettings.energy);

            // Over 1.5 s the text fades out and rises from y 1 to 3.5.
            PlayerLoop.Run(1.5f);
            Assert.Equal(0f, text.color.a, 3);
            Assert.Equal(3.5f, text.transform.position.y, 3);
        }
        finally
        {
            CheckPoint.OnCheckpointCompleted -= count;
        }
    }

    [Fact]
    public void CheckPoint_PricesTheDistanceInBlocksOf50Coins_InCrystalsRoundedUpAboveHalf()
    {
        var level = NewRun();
        Controller(new GameObject("Car") { transform = { position = new Vector3(10, 0) } }.transform);
        var center = new GameObject("Center").transform;
        center.position = new Vector3(250, 3);
        var checkPoint = new GameObject("CheckPoint").AddComponent<CheckPoint>();
        checkPoint.checkpointSettings = new CheckpointSettings { gizmoCenter = center };

        // Half the x distance from the car to the checkpoint's center: (250 - 10) / 2 = 120.
        Assert.Equal(120f, checkPoint.CheckPointDistance());
        // 120 coins make 3 blocks of 50, so 150 coins; 150 / 30 = 5 crystals. At a rate of 100,
        // 1.5 is not above half and rounds to 1. At 40, 3.75 rounds to 4.
        Assert.Equal(5, checkPoint.PriceInCrystalsOfCheckpoint());
        CoreData.COINS_TO_CRYSTAL_COEF = 100;
        Assert.Equal(1, checkPoint.PriceInCrystalsOfCheckpoint());
        CoreData.COINS_TO_CRYSTAL_COEF = 40;
        Assert.Equal(4, checkPoint.PriceInCrystalsOfCheckpoint());
        CoreData.COINS_TO_CRYSTAL_COEF = 30;
        checkPoint.countOfTry = 2;
        // Two tries double the price to 10. A center behind the car still costs 1, and level 19
        // costs 0.
        Assert.Equal(10, checkPoint.PriceInCrystalsOfCheckpoint());
        center.position = new Vector3(0, 3);
        Assert.Equal(1, checkPoint.PriceInCrystalsOfCheckpoint());
        level.levelID = 19;
        Assert.Equal(0, checkPoint.PriceInCrystalsOfCheckpoint());
    }

    [Fact]
    public void FinishFlag_SetsTheLevelLength_AndFinishesOnce()
    {
        var level = NewRun();
        var levelEnd = Splashes();
        var pointer = Go("Pointer", 500, 0);
        var animation = Go("PointerAnimation");
        var tween = animation.AddComponent<DOTweenAnimation>();
        tween.target = pointer.transform;
        tween.animationType = DOTweenAnimationType.Move;
        tween.endValueV3 = new Vector3(500, 3);
        animation.AddComponent<PointerFinishAnimationController>().Set("pointer", pointer).Set("animations", new[] { tween });
        On(animation);
        var flag = Go("Finish", 500, 0);
        flag.AddComponent<FinishFlag>().Set("pointerFinishAnimationController", animation.GetComponent<PointerFinishAnimationController>());
        On(flag);
        PlayerLoop.Step();
        // A flag at x 500 sets the level length to half that, 250.
        Assert.Equal(250f, level.maxLevelLenght);

        CoreData.gameState = State.mainMenu;
        flag.SendMessage("OnTriggerEnter2D", Collider("Car"));
        // The trigger is ignored in the main menu.
        Assert.Equal(State.mainMenu, CoreData.gameState);
        CoreData.gameState = State.fuelEmpty;
        levelEnd.OpenSplash();
        flag.SendMessage("OnTriggerEnter2D", Collider("Car"));
        // The trigger is also ignored while the level-end splash is open.
        Assert.Equal(State.fuelEmpty, CoreData.gameState);
        levelEnd.CloseSplash();
        // Sent with no argument, the stay message finishes the level and shows the pointer. The
        // pointer's move tween brings it to y 3 within 1 s.
        flag.SendMessage("OnCollisionStay2D");
        Assert.Equal(State.finish, CoreData.gameState);
        Assert.True(pointer.activeSelf);
        PlayerLoop.Run(1f);
        Assert.Equal(3f, pointer.transform.position.y, 3);

        CoreData.gameState = State.gameRuning;
        flag.SendMessage("OnTriggerEnter2D", Collider("Car"));
        // A flag that has finished once does not finish again, even with the state set back to
        // running.
        Assert.Equal(State.gameRuning, CoreData.gameState);

        CoreData.gameMode = CoreData.GameModes.Tournament;
        var distanceOnly = new GameObject("Finish").AddComponent<FinishFlag>().gameObject;
        PlayerLoop.Step();
        // In Tournament mode, a flag deactivates itself on its first frame.
        Assert.False(distanceOnly.activeSelf);
    }

    [Fact]
    public void Head_KeepsTheCameraAhead_AndAHitDownsThePilot()
    {
        NewRun();
        Audio();
        var head = Go("Head", 3, 4);
        head.layer = 9;
        var broken = Go("BrokenHead");
        var bang = Go("Bang");
        var effect = Go("Kick");
        bang.AddComponent<BangFX>().Set("effects", new[] { new FxConfig { type = FxConfig.EffectType.HeadKick, effect = effect } });
        head.AddComponent<Head>().Set("BrokenHead", broken).Set("bangFx", bang.GetComponent<BangFX>());
        On(bang);
        On(head);
        PlayerLoop.Step();
        // The camera is placed 5 ahead of the head at (3,4), at the same height.
        Assert.Equal(8f, GlobalCam.CameraPosition.x);
        Assert.Equal(4f, GlobalCam.CameraPosition.y);

        var own = head.AddComponent<BoxCollider2D>();
        var rock = Collider("Rock");
        RoofJoint.EnableRoofJoint = false;
        // None of these down the pilot: a hit from layer 11, a contact that also touches a layer-9
        // body, or a rock hit while the roof joint is enabled.
        head.SendMessage("OnCollisionEnter2D", Hit(Collider("Hero", 11), own));
        head.SendMessage("OnCollisionEnter2D", new Collision2D(Contact(rock, own), Contact(Collider("Body", 9), own)));
        RoofJoint.EnableRoofJoint = true;
        head.SendMessage("OnCollisionEnter2D", Hit(rock, own));
        Assert.Equal(State.gameRuning, CoreData.gameState);
        Assert.False(broken.activeSelf);

        RoofJoint.EnableRoofJoint = false;
        // A rock hit after the finish flag is ignored.
        CoreData.gameState = State.finish; // a hit after the finish flag
        head.SendMessage("OnCollisionEnter2D", Hit(rock, own));
        Assert.Equal(State.finish, CoreData.gameState);
        Assert.False(broken.activeSelf);

        CoreData.gameState = State.gameRuning;
        head.SendMessage("OnCollisionEnter2D", Hit(rock, own));
        head.SendMessage("OnCollisionEnter2D", Hit(rock, own));
        // With the game running and no roof joint, rock hits down the pilot. The broken head is
        // shown, the kick effect is placed at the head's x, and one hit sound plays; the effect
        // hides again within 1.1 s.
        Assert.Equal(State.pilotDown, CoreData.gameState);
        Assert.True(broken.activeSelf);
        Assert.True(effect.activeSelf);
        Assert.Equal(3f, effect.transform.position.x);
        Assert.Single(Played(), "Part_hithead");
        PlayerLoop.Run(1.1f);
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void Loot_GivesCoinsByTypeOnce_DoubledDuringALootEvent_ThenFliesUpAndHides()
    {
        var level = NewRun();
        BaseLoot.CoeffCoins = 1;
        GameEventsData.GameEvents.Clear();
        var coin = Loot(BaseLoot.LootType.Money03, 10);
        var box = Loot(BaseLoot.LootType.DropBox, 20);
        var blocked = Loot(BaseLoot.LootType.Money05, 30);
        PlayerLoop.Step();
        int coins = CoreDataShop.LootCoins[BaseLoot.LootType.Money03];

        coin.SendMessage("OnTriggerEnter2D", Collider("Car"));
        // A second trigger on the same coin adds nothing.
        coin.SendMessage("OnTriggerEnter2D", Collider("Car"));
        Assert.Equal(coins, level.Coin);
        // A DoubleCount loot event spanning the current time. It is cleared in finally so other
        // tests don't see it.
        GameEventsData.GameEvents.Add(new GameEvent(GameEvent.EventTarget.Loots, GameEvent.EventType.DoubleCount, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)));
        try
        {
            box.SendMessage("OnTriggerEnter2D", Collider("Car"));
        }
        finally
        {
            GameEventsData.GameEvents.Clear();
        }
        // The drop box gives its coins doubled by the event. The total, the box count and the "+"
        // text all reflect that.
        int boxCoins = 2 * CoreDataShop.CoinsInDropBox;
        Assert.Equal(coins + boxCoins, level.Coin);
        Assert.Equal(coins + boxCoins, level.totalCoinsCollected);
        Assert.Equal(1, level.countOfBox);
        Assert.Equal("+" + TextFormatter.FormatNumber(boxCoins), CoinsText(box).CommittedText);
        Assert.Equal(67, box.GetComponent<tk2dSprite>().spriteId);

        CoreData.gameState = State.restart;
        // No pickup in the restart state.
        blocked.SendMessage("OnTriggerEnter2D", Collider("Car"));
        Assert.Equal(coins + boxCoins, level.Coin);
        PlayerLoop.Run(1f);
        Assert.False(coin.activeSelf);
        // After 1 s, the taken coin has risen from 2 to 4.5 and is hidden, while the blocked loot
        // stays shown.
        Assert.Equal(4.5f, coin.transform.position.y, 3);
        Assert.True(blocked.activeSelf);
    }

    [Fact]
    public void Loot_PumpkinsInTheirEvent_AndTokens_AreCountedPerId()
    {
        var level = NewRun();
        // Fresh ids and a fresh event name, so finds kept in static data by other tests cannot
        // match.
        string pumpkinId = "pumpkin-" + Guid.NewGuid(), tokenId = "token-" + Guid.NewGuid();
        level.SpecialEvent = new SpecialEventItem("Pumpkins" + Guid.NewGuid(), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1), 5);
        var idle = Loot(BaseLoot.LootType.Pumpkin, 10, pumpkinId);
        PlayerLoop.Step();
        // Outside SpecialEvent mode, the pumpkin counts nothing.
        idle.SendMessage("OnTriggerEnter2D", Collider("Car"));
        Assert.Equal(0, level.SpecialEvent.Loot.SpecialLootsFounded);

        CoreData.gameMode = CoreData.GameModes.SpecialEvent;
        var pumpkin = Loot(BaseLoot.LootType.Pumpkin, 20, pumpkinId);
        var token = Loot(BaseLoot.LootType.Token, 30, tokenId);
        // Tokens are counted on a shop-wide item, so the check compares against the count before
        // this pickup.
        int tokens = CoreDataShop.Xmas2016EventItem.Loot.SpecialLootsFounded;
        PlayerLoop.Step();
        pumpkin.SendMessage("OnTriggerEnter2D", Collider("Car"));
        token.SendMessage("OnTriggerEnter2D", Collider("Car"));
        Assert.True(level.SpecialEvent.Loot.WasFounded(pumpkinId));
        // The text shows finds so far against the event's 5.
        Assert.Equal("1/5", CoinsText(pumpkin).CommittedText);
        Assert.Equal(89, pumpkin.GetComponent<tk2dSprite>().spriteId);
        Assert.Equal(tokens + 1, CoreDataShop.Xmas2016EventItem.Loot.SpecialLootsFounded);

        var again = Loot(BaseLoot.LootType.Pumpkin, 40, pumpkinId);
        PlayerLoop.Step();
        // A pumpkin whose id was already found deactivates itself on its first frame.
        Assert.False(again.activeSelf);
    }

    [Fact]
    public void BatteryRegion_SizesItsCollider_AndReportsEnteringAndLeaving()
    {
        NewRun();
        var regionGo = Go("Region", 50, 2);
        var box = regionGo.AddComponent<BoxCollider2D>();
        var regionType = typeof(BaseLoot).Assembly.GetType("BatteryIndicationRegion");
        // The region type is looked up by name in the game assembly and added through
        // AddComponent<T> by reflection.
        var region = (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(regionType).Invoke(regionGo, null);
        region.Set("visibilityCollider", box);
        On(regionGo);
        var battery = Loot(BaseLoot.LootType.Battary, 50, "", region);
        var reports = new List<string>();
        var visible = BaseLoot.VisibleRegionAction;
        var focus = BaseLoot.LootVisibilityChanged;
        // The static callbacks are replaced to record reports and are restored in finally.
        BaseLoot.VisibleRegionAction = (active, onFocus, loot) => reports.Add("region " + active + " " + onFocus);
        BaseLoot.LootVisibilityChanged = (onFocus, active, loot) => reports.Add("focus " + onFocus + " " + active);
        try
        {
            PlayerLoop.Step();
            // The region's collider is sized from the battery's indication distances set in Loot:
            // offset (-10, 2), size (20, 8).
            Assert.Equal(new Vector2(-10, 2), box.offset);
            Assert.Equal(new Vector2(20, 8), box.size);
            Assert.NotNull(battery.GetComponent<MeshRenderer>());

            battery.SendMessage("OnBecameVisible");
            regionGo.SendMessage("CustomTriggerEnter");
            battery.SendMessage("OnBecameInvisible");
            battery.SendMessage("OnBecameVisible");
            regionGo.SendMessage("CustomTriggerExit");
            // The report order shows that region enter and exit report on VisibleRegionAction.
            // Each visibility change of the battery reports on LootVisibilityChanged.
            Assert.Equal(new[] { "region True True", "focus False True", "focus True True", "region False True" }, reports);
        }
        finally
        {
            BaseLoot.VisibleRegionAction = visible;
            BaseLoot.LootVisibilityChanged = focus;
        }
    }

    [Fact]
    public void Hero_AppliesTheEquipment_FallsBackToTheActivePack_AndSkipsWhatTheCollectionLacks()
    {
        NewRun();
        var torso = CoreDataShop.EquipmentElementType.hero_torso;
        CoreDataShop.AllEquipComplect = new Dictionary<int, EquipComplect>
        {
            { 10, new EquipComplect(10, "h") },
            { 700, new EquipComplect(700, "big") },
            { 20, new EquipComplect(20, "t") { Parts = { { torso, 31 } } } },
            { 21, new EquipComplect(21, "t2") { Parts = { { torso, 32 } } } },
            { 30, new EquipComplect(30, "c") },
            { 556, new EquipComplect(556, "bigfoot") },
        };
        // bottom_part points at complect 99, which is not in AllEquipComplect.
        CoreDataShop.ActiveEquipmentPack = new Dictionary<CoreDataShop.EquipmentPackType, int>
        {
            { CoreDataShop.EquipmentPackType.helmet, 10 }, { CoreDataShop.EquipmentPackType.top_part, 20 },
            { CoreDataShop.EquipmentPackType.bottom_part, 99 }, { CoreDataShop.EquipmentPackType.cockpit, 556 },
        };
        var collection = new GameObject("Sprites").AddComponent<tk2dSpriteCollectionData>();
        // The collection holds 600 sprites. Ids beyond it can't be shown.
        collection.Count = 600;
        var go = Go("Hero");
        Func<tk2dSprite> sprite = () => go.AddComponent<tk2dSprite>().Set("collection", collection);
        var roof = Go("Roof");
        var cabin = Go("Cabin");
        var cabinParts = cabin.AddComponent<PartSPrCabin>();
        cabinParts.roofJoint = cabin.AddComponent<RoofJoint>().Set("roof", roof);
        On(cabin);
        var hero = go.AddComponent<Hero>();
        hero.headSprite = sprite();
        hero.torsoSprite = sprite();
        hero.cockpitSprite = sprite();
        hero.cabinProperties = cabinParts;
        On(go);
        PlayerLoop.Step();
        Assert.Equal(10, hero.headSprite.spriteId);
        Assert.Equal(31, hero.torsoSprite.spriteId);
        Assert.Equal(555, hero.cockpitSprite.spriteId);
        // The roof stays shown with the active pack applied.
        Assert.True(roof.activeSelf);

        var skin = new Dictionary<CoreDataShop.EquipmentPackType, int>
        {
            { CoreDataShop.EquipmentPackType.helmet, 700 }, { CoreDataShop.EquipmentPackType.top_part, 21 },
            { CoreDataShop.EquipmentPackType.cockpit, 30 },
        };
        // Helmet 700 lies beyond the 600-sprite collection, so the head keeps 10. Torso and
        // cockpit take the skin's 32 and 30, and the roof is hidden.
        hero.UpdateSprite(skin, true);
        Assert.Equal(10, hero.headSprite.spriteId);
        Assert.Equal(32, hero.torsoSprite.spriteId);
        Assert.Equal(30, hero.cockpitSprite.spriteId);
        Assert.False(roof.activeSelf);

        skin[CoreDataShop.EquipmentPackType.top_part] = 98;
        CoreData.gameMode = CoreData.GameModes.Moon;
        // An unknown top part, 98, falls back to the active pack's torso, 31. In Moon mode the
        // cockpit sprite changes as well.
        hero.UpdateSprite(skin);
        Assert.Equal(31, hero.torsoSprite.spriteId);
        Assert.Equal(49, hero.cockpitSprite.spriteId);
    }
}
