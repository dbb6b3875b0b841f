using UnityEngine;

namespace RC
{
    /// <summary>
    /// The cabin's breakable roof; while it is on and holds, it covers the pilot's head.
    /// </summary>
    public class RoofJoint : MonoBehaviour
    {
        /// <summary>
        /// Whether the roof is on and holds; a new cabin starts with it.
        /// </summary>
        public static bool EnableRoofJoint;

        [SerializeField]
        GameObject roof;

        void Awake()
        {
            EnableRoofJoint = true;
        }

        public void SwitchRoof(bool enable)
        {
            EnableRoofJoint = enable;
            roof.SetActive(enable);
        }
    }
}
