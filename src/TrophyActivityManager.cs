using RC;
using RC.UI;
using UnityEngine;

/// <summary>
/// Keeps the trophies and their tasks in step with the saved profile.
/// </summary>
public class TrophyActivityManager : MonoBehaviour
{
    public static TrophyActivityManager Instance { get; private set; }

    /// <summary>
    /// Creates the manager and reads the saved trophy state at once.
    /// </summary>
    public static void Init(TrophyActivityManager prefab)
    {
        Instance = Instantiate(prefab);
        Instance.ReloadData();
    }

    /// <summary>
    /// Reads each trophy and each trophy task back from PlayerPrefs through CoreDataLoader.
    /// </summary>
    public void ReloadData()
    {
        foreach (int trophyId in CoreDataShop.AllTrophies.Keys)
        {
            CoreDataLoader.GetTrophyData(trophyId);
        }
        foreach (CoreDataShop.TrophyTask task in CoreDataShop.AllTrophyTask.Keys)
        {
            CoreDataLoader.GetTrophyTaskData(task);
        }
        if (SplashDevMenu.isLogDebugInfo) Debug.Log("TrophyActivityManager.ReloadData : " + CoreDataShop.AllTrophies.Count + " trophies, " + CoreDataShop.AllTrophyTask.Count + " tasks");
    }
}
