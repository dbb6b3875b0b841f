using System;
using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// Round progress bar.
    /// </summary>
    public class CircleBar : MonoBehaviour
    {
        private float angleLength;

        /// <summary>
        /// Filled arc in degrees, kept within 0..360.
        /// </summary>
        public float AngleLength
        {
            get { return angleLength; }
            set { angleLength = Math.Max(0f, Math.Min(360f, value)); }
        }
    }
}
