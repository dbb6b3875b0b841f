using System;
using UnityEngine;

namespace RC.Fx
{
    /// <summary>
    /// One effect of BangFX: its type, the object that shows it and how long it stays.
    /// </summary>
    [Serializable]
    public class FxConfig
    {
        public enum EffectType
        {
            HeadKick
        }

        public EffectType type;
        public GameObject effect;
        public float lifeTime = 1f;
    }
}
