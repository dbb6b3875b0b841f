using UnityEngine;

namespace RC.CarElement
{
    /// <summary>
    /// A part of the rover in play; from its Start until it is destroyed RoverImpact lists it and
    /// counts it by type. Its contacts go to CarBlackBox under its instance id.
    /// </summary>
    public class Part : MonoBehaviour
    {
        public PartInfo Info = new PartInfo();

        void Start()
        {
            RoverImpact.AllRoverParts.Add(this);
            RoverImpact.countOfActivePart[Info.Type] = RoverImpact.GetCountOfActivePart(Info.Type) + 1;
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            CarBlackBox.UpdateCollision(collision, GetInstanceID());
        }

        void OnCollisionStay2D(Collision2D collision)
        {
            CarBlackBox.UpdateCollision(collision, GetInstanceID());
        }

        void OnCollisionExit2D(Collision2D collision)
        {
            CarBlackBox.DeleteCollision(GetInstanceID());
        }

        void OnDestroy()
        {
            if (RoverImpact.AllRoverParts.Remove(this)) {
                RoverImpact.countOfActivePart[Info.Type] = RoverImpact.GetCountOfActivePart(Info.Type) - 1;
            }
        }
    }
}
