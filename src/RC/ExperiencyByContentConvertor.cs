using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class ExperiencyByContentConvertor
    {
        public static int CalculateXPByData() { throw new System.NotImplementedException(); }
    }
}

