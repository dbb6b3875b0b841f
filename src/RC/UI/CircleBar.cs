using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.UI
{
    public class CircleBar : UnityEngine.MonoBehaviour
    {
        public float AngleLength { get; set; }
    }
}

