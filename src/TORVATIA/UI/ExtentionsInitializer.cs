using TORVATIA.SDK;
using UnityEngine;

namespace TORVATIA.UI
{
    /// <summary>
    /// Started after the external systems: asks the config server for the remote config, whose load ends with
    /// CoreDataConfigLoader.LoadingCompleted.
    /// </summary>
    public class ExtentionsInitializer : MonoBehaviour
    {
        private void OnEnable()
        {
            RemoteConfig.Load(json => CoreDataConfigLoader.StartParsingConfig(json, false));
        }
    }
}
