using UnityEngine;

namespace TORVATIA.Data
{
    /// <summary>
    /// The Halloween event's manager, created from its prefab by Init.
    /// </summary>
    public class HalloweenActivityManager : MonoBehaviour
    {
        public static HalloweenActivityManager Instance { get; private set; }

        public static void Init(HalloweenActivityManager prefab)
        {
            Instance = Instantiate(prefab);
        }
    }
}
