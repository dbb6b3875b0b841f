using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using RC;
using RC.Currency;
using RC.SDK;
using TORVATIA;
using TORVATIA.Data;
using TORVATIA.SDK;
using TORVATIA.UI;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for the loader scene (its objects, components and serialized fields as the scene
/// file holds them), steps frames until the game has started, and prints what happened.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool savedBefore = File.Exists(PlayerPrefs.Path);
        Console.WriteLine("PlayerPrefs: " + Path.GetFullPath(PlayerPrefs.Path) + (savedBefore ? " (saved by an earlier start)" : " (none yet: first start)"));
        Console.WriteLine("Saved before this start: GVer \"" + PlayerPrefs.GetString("GVer", "") + "\", coins \"" + PlayerPrefs.GetString("Coins", "") + "\"");

        // Prefabs are assets, not scene objects: children of an inactive holder, so none of them wakes up.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        AudioManager audio = prefab<AudioManager>(prefabs, "AudioManager");
        audio.Set("clips", new AudioClip[0]);

        // The loader scene. Objects whose fields the scene file sets are built inactive and woken when set up.
        GameObject systems = new GameObject("GameSystemInitializer");
        systems.SetActive(false);
        GameSystemInitializer initializer = systems.AddComponent<GameSystemInitializer>()
            .Set("NTPpref", prefab<NTP>(prefabs, "NTP").gameObject)
            .Set("animationPresets", prefab<AnimationPresets>(prefabs, "AnimationPresets"))
            .Set("globalTimeCounter", prefab<GlobalTimeCounter>(prefabs, "GlobalTimeCounter"))
            .Set("audioManager", audio)
            .Set("mobInAppService", prefab<MobInAppService>(prefabs, "MobInAppService"))
            .Set("syncManager", prefab<SyncManager>(prefabs, "SyncManager"))
            .Set("couponsManager", prefab<CouponsManager>(prefabs, "CouponsManager"))
            .Set("trophyActivityManager", prefab<TrophyActivityManager>(prefabs, "TrophyActivityManager"))
            .Set("analyticsManager", prefab<Analytics>(prefabs, "Analytics"))
            .Set("halloweenActivityManager", prefab<HalloweenActivityManager>(prefabs, "HalloweenActivityManager"))
            .Set("splashManager", prefab<SplashManager>(prefabs, "SplashManager"));

        GameObject extentions = new GameObject("ExtentionsInitializer");
        extentions.SetActive(false);
        ExtentionsInitializer extentionsInitializer = extentions.AddComponent<ExtentionsInitializer>();

        GameObject privacy = new GameObject("SplashPrivacy");
        privacy.SetActive(false);
        GameObject okButton = new GameObject("OKButton");
        okButton.transform.parent = privacy.transform;
        privacy.AddComponent<SplashPrivacy>().Set("okButton", okButton.AddComponent<tk2dUIItem>());

        GameObject loader = new GameObject("GameLoader");
        loader.SetActive(false);
        BaseSDK hockeyApp = loader.AddComponent<BaseSDK>();
        hockeyApp.name = "HockeyApp";
        GameLoaderController loaderController = loader.AddComponent<GameLoaderController>()
            .Set("HockeyAppSDK", hockeyApp)
            .Set("gameSystemInitializer", initializer)
            .Set("extentionsInitializer", extentionsInitializer)
            .Set("privacySplash", privacy);

        int loadedCount = 0;
        float loadedAt = -1f;
        loaderController.AllComponentsWasLoaded += () => { loadedCount++; if (loadedAt < 0f) loadedAt = Time.time; };

        var services = new List<KeyValuePair<string, Func<bool>>>
        {
            service("NTP", () => NTP.Instance != null),
            service("AnimationPresets", () => AnimationPresets.Instance != null),
            service("GlobalTimeCounter", () => GlobalTimeCounter.Instance != null),
            service("AudioManager", () => AudioManager.Instance != null),
            service("MobInAppService", () => MobInAppService.Instance != null),
            service("SyncManager", () => SyncManager.Instance != null),
            service("CouponsManager", () => CouponsManager.Instance != null),
            service("TrophyActivityManager", () => TrophyActivityManager.Instance != null),
            service("Analytics", () => Analytics.Instance != null),
            service("HalloweenActivityManager", () => HalloweenActivityManager.Instance != null),
            service("SplashManager", () => SplashManager.Instance != null),
        };

        Console.WriteLine("-- loader scene starts");
        loader.SetActive(true);
        int frame = 0;
        while (loadedCount == 0 && Time.time < GameLoaderController.COOLDOWN_LOADER_TIME + 1f)
        {
            PlayerLoop.Step();
            frame++;
            foreach (var started in services.FindAll(s => s.Value()))
            {
                Console.WriteLine(string.Format("frame {0}: {1}.Instance set", frame, started.Key));
                services.Remove(started);
            }
        }
        // The loader's fallback waits COOLDOWN_LOADER_TIME: run past it to see that nothing is raised again.
        PlayerLoop.Run(GameLoaderController.COOLDOWN_LOADER_TIME + 1f);

        Console.WriteLine("-- what happened");
        Console.WriteLine(string.Format("AllComponentsWasLoaded raised {0} time(s), first at frame {1}, {2:0.00} s of game time after the start", loadedCount, frame, loadedAt));
        Console.WriteLine("Content loaded: " + CoreDataLoader.AllAssetWasLoaded + ", trophies " + CoreDataShop.AllTrophies.Count + ", trophy tasks " + CoreDataShop.AllTrophyTask.Count);
        Console.WriteLine("Profile loaded: GVer " + PlayerPrefs.GetString("GVer") + ", installed " + CoreData.InstallData + ", coins " + CurrencyManager.GetCurrency(CurrencyType.COINS).Balance);
        Console.WriteLine("Services not started: " + (services.Count == 0 ? "none" : string.Join(", ", services.ConvertAll(s => s.Key).ToArray())));

        // Unity writes PlayerPrefs when the application quits.
        PlayerPrefs.Save();
        Console.WriteLine("PlayerPrefs saved; the log is kept in " + RCDebug.LogPath);
    }

    static T prefab<T>(GameObject holder, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = holder.transform;
        return go.AddComponent<T>();
    }

    static KeyValuePair<string, Func<bool>> service(string name, Func<bool> started)
    {
        return new KeyValuePair<string, Func<bool>>(name, started);
    }

    /// <summary>Sets a serialized field, as the scene file does.</summary>
    static T Set<T>(this T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        return target;
    }
}
