using UnityEngine;

namespace RC.CarElement
{
    /// <summary>
    /// A part of the rover in play; from its Start until it is destroyed RoverImpact lists it and
    /// counts it by type.
    /// </summary>
    public class Part : MonoBehaviour
    {
        public PartInfo Info;

        void Start()
        {
            RoverImpact.AllRoverParts.Add(this);
            RoverImpact.countOfActivePart[Info.Type] = RoverImpact.GetCountOfActivePart(Info.Type) + 1;
        }

        void OnDestroy()
        {
            if (RoverImpact.AllRoverParts.Remove(this)) {
                RoverImpact.countOfActivePart[Info.Type] = RoverImpact.GetCountOfActivePart(Info.Type) - 1;
            }
        }
    }
}
