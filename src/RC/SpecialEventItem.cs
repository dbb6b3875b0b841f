using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class SpecialEventItem
    {
        public RC.DataItem.SpecialLoot Loot { get; }
    }
}

