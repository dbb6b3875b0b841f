using UnityEngine;

namespace TORVATIA.Data
{
    /// <summary>
    /// The animation presets prefab; its instance registers itself as Instance.
    /// </summary>
    public class AnimationPresets : MonoBehaviour
    {
        public static AnimationPresets Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }
    }
}
