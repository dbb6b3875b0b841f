using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem
{
    public class SpecialLoot
    {
        public bool WasFounded(string id) { throw new System.NotImplementedException(); }
        public void SetLootFounded(string id) { throw new System.NotImplementedException(); }
        public int SpecialLootsFounded { get; }
        public int SpecialLootNeeded { get; }
    }
}

