using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class CoreDataOptions
    {
        public static bool soundEffectActive;
        public static bool soundMusicActive;
        public static bool EveryplayEnable;
    }
}

