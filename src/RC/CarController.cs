using UnityEngine;

namespace RC
{
    /// <summary>
    /// The player's controls of the rover.
    /// </summary>
    public class CarController : MonoBehaviour
    {
        /// <summary>
        /// State of the jet (turbine) button.
        /// </summary>
        public static BtnJetState btnJetState;

        public enum BtnJetState
        {
            Normal
        }
    }
}
