using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem
{
    public class EquipmentData
    {
        public Dictionary<RC.CoreDataShop.EquipmentElementType, int> Parts;
    }
}

