using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TORVATIA.SDK
{
    public class BaseSDK : UnityEngine.MonoBehaviour
    {
        public virtual void Init() { throw new System.NotImplementedException(); }
    }
}

namespace TORVATIA.SDK
{
    public class CouponsManager : UnityEngine.MonoBehaviour
    {
        public static TORVATIA.SDK.CouponsManager Instance { get; }
        public static void Init(TORVATIA.SDK.CouponsManager p) { throw new System.NotImplementedException(); }
    }
}

namespace TORVATIA.SDK
{
    public class MobInAppService : UnityEngine.MonoBehaviour
    {
        public static TORVATIA.SDK.MobInAppService Instance { get; }
        public static void Init(TORVATIA.SDK.MobInAppService p) { throw new System.NotImplementedException(); }
    }
}

namespace TORVATIA.SDK
{
    public class SyncManager : UnityEngine.MonoBehaviour
    {
        public static TORVATIA.SDK.SyncManager Instance { get; }
        public static void Init(TORVATIA.SDK.SyncManager p) { throw new System.NotImplementedException(); }
    }
}

