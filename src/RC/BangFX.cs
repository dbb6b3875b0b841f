using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class BangFX : UnityEngine.MonoBehaviour
    {
        public void Show(RC.Fx.FxConfig.EffectType type, UnityEngine.Vector3 position) { throw new System.NotImplementedException(); }
    }
}

