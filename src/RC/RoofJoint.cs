using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class RoofJoint : UnityEngine.MonoBehaviour
    {
        public static bool EnableRoofJoint;
        public void SwitchRoof(bool enable) { throw new System.NotImplementedException(); }
    }
}

