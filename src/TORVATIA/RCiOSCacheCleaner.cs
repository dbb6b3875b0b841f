using System.IO;
using System.Threading;
using UnityEngine;

namespace TORVATIA
{
    /// <summary>
    /// Empties the game's cache folder on a worker thread and reports on the main thread what it removed.
    /// </summary>
    public static class RCiOSCacheCleaner
    {
        public static readonly string CachePath = Path.Combine(Path.GetTempPath(), "game_cache");

        public static void StartCleaningCache()
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                int removed = 0;
                if (Directory.Exists(CachePath))
                {
                    foreach (string file in Directory.GetFiles(CachePath))
                    {
                        File.Delete(file);
                        removed++;
                    }
                }
                MainThreadQueue.Enqueue(() => Debug.Log("RCiOSCacheCleaner : " + removed + " cached files removed"));
            });
        }
    }
}
