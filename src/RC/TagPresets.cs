using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class TagPresets
    {
        public static string Hero;
    }
}

