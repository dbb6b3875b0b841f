using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC2
{
    public class Pages
    {
        public static RC2.Pages Instance { get; }
        public object XmasEvent;
        public enum Id
        {
            MainMenu
        }
    }
}

