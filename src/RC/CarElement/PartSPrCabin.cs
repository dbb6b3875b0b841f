using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.CarElement
{
    public class PartSPrCabin : UnityEngine.MonoBehaviour
    {
        public RC.RoofJoint roofJoint;
    }
}

