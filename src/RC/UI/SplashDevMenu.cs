using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// The developer menu splash.
    /// </summary>
    public class SplashDevMenu : MonoBehaviour
    {
        /// <summary>
        /// Switched on from the developer menu: the game then logs its steps in detail.
        /// </summary>
        public static bool isLogDebugInfo;
    }
}
