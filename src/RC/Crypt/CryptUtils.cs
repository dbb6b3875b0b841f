using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.Crypt
{
    public static class CryptUtils
    {
        public static string CryptDecriptString(string s, ulong key) { throw new System.NotImplementedException(); }
    }
}

