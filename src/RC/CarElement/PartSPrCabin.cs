using UnityEngine;

namespace RC.CarElement
{
    /// <summary>
    /// What only a cabin part has.
    /// </summary>
    public class PartSPrCabin : MonoBehaviour
    {
        [SerializeField]
        public RoofJoint roofJoint;
    }
}
