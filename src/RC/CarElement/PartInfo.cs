using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.CarElement
{
    public class PartInfo
    {
        public RC.CoreDataShop.PartType Type;
    }
}

