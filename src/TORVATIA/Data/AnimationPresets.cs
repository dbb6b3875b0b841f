using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA.Data
{
    public class AnimationPresets : UnityEngine.MonoBehaviour
    {
        public static TORVATIA.Data.AnimationPresets Instance { get; }
    }
}

