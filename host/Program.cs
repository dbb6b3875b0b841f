using System;
using System.IO;
using System.Linq;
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
        Console.WriteLine("PlayerPrefs " + Path.GetFullPath(PlayerPrefs.Path) + (File.Exists(PlayerPrefs.Path) ? ": saved by an earlier start" : ": none yet, first start"));

        // The loader scene. Objects whose fields the scene file sets are built inactive and woken once set up.
        GameSystemInitializer initializer = inactive<GameSystemInitializer>("GameSystemInitializer");
        Component[] services = SetServicePrefabs(initializer);
        SplashPrivacy privacy = inactive<SplashPrivacy>("SplashPrivacy");
        GameLoaderController loader = inactive<GameLoaderController>("GameLoader")
            .Set("gameSystemInitializer", initializer)
            .Set("extentionsInitializer", inactive<ExtentionsInitializer>("ExtentionsInitializer"))
            .Set("privacySplash", privacy.gameObject);
        BaseSDK hockeyApp = loader.gameObject.AddComponent<BaseSDK>();
        hockeyApp.name = "HockeyApp";
        loader.Set("HockeyAppSDK", hockeyApp);

        int loadedCount = 0, loadedFrame = 0;
        float loadedAt = 0f;
        loader.AllComponentsWasLoaded += () => { if (loadedCount++ == 0) { loadedAt = Time.time; loadedFrame = Time.frameCount; } };

        Console.WriteLine("-- the loader scene starts");
        loader.gameObject.SetActive(true);
        var waiting = services.ToList();
        while (loadedCount == 0 && Time.time < GameLoaderController.COOLDOWN_LOADER_TIME + 1f)
        {
            PlayerLoop.Step();
            foreach (Component started in waiting.FindAll(instanceSet))
            {
                Console.WriteLine("frame " + Time.frameCount + ": " + started.GetType().Name + ".Instance set");
                waiting.Remove(started);
            }
        }
        // Past the loader's fallback time, to see that nothing is raised again.
        PlayerLoop.Run(GameLoaderController.COOLDOWN_LOADER_TIME + 1f);

        Console.WriteLine("-- what happened");
        Console.WriteLine(string.Format("AllComponentsWasLoaded raised {0} time(s), first at frame {1}, {2:0.00} s after the start", loadedCount, loadedFrame, loadedAt));
        Console.WriteLine("Services not started: " + (waiting.Count == 0 ? "none" : string.Join(", ", waiting.Select(s => s.GetType().Name))));
        Console.WriteLine("Content: " + CoreDataShop.AllTrophies.Count + " trophies, " + CoreDataShop.AllTrophyTask.Count + " trophy tasks");
        Console.WriteLine("Profile: installed " + CoreData.InstallData + ", coins " + CurrencyManager.GetCurrency(CurrencyType.COINS).Balance);

        // Unity writes PlayerPrefs when the application quits.
        PlayerPrefs.Save();
        Console.WriteLine("PlayerPrefs saved; the log is kept in " + RCDebug.LogPath);
    }

    /// <summary>
    /// Puts the service prefabs into GameSystemInitializer's fields, as the scene file does, and returns them in its order.
    /// Prefabs are assets, not scene objects: children of an inactive holder, so none of them wakes up.
    /// </summary>
    public static Component[] SetServicePrefabs(GameSystemInitializer initializer)
    {
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Component[] services =
        {
            prefab<NTP>(prefabs), prefab<AnimationPresets>(prefabs), prefab<GlobalTimeCounter>(prefabs),
            prefab<AudioManager>(prefabs), prefab<MobInAppService>(prefabs),
            prefab<SyncManager>(prefabs), prefab<CouponsManager>(prefabs), prefab<TrophyActivityManager>(prefabs),
            prefab<Analytics>(prefabs), prefab<HalloweenActivityManager>(prefabs), prefab<SplashManager>(prefabs),
        };
        string[] fields = { "NTPpref", "animationPresets", "globalTimeCounter", "audioManager", "mobInAppService", "syncManager",
            "couponsManager", "trophyActivityManager", "analyticsManager", "halloweenActivityManager", "splashManager" };
        for (int i = 0; i < fields.Length; i++) initializer.Set(fields[i], i == 0 ? (object)services[i].gameObject : services[i]);
        return services;
    }

    static T prefab<T>(GameObject holder) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.parent = holder.transform;
        return go.AddComponent<T>();
    }

    static T inactive<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static bool instanceSet(Component service)
    {
        PropertyInfo instance = service.GetType().GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
        return (UnityEngine.Object)instance.GetValue(null, null) != null;
    }

    /// <summary>Sets a serialized field, as the scene file does.</summary>
    static T Set<T>(this T target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        return target;
    }
}
