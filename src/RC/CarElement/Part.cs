using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.CarElement
{
    public class Part : UnityEngine.MonoBehaviour
    {
        public RC.CarElement.PartInfo Info;
    }
}

