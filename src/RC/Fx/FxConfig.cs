using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.Fx
{
    public class FxConfig
    {
        public enum EffectType
        {
            HeadKick
        }
    }
}

