using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class GlobalCam
    {
        public static UnityEngine.Vector2 CameraPosition { get; set; }
    }
}

