using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.SDK.AdNetwork
{
    public class MobMediationManager
    {
        public enum ADZones
        {
            failCheckpoint, failCoins, failRefuel, challengeLives
        }
    }
}

