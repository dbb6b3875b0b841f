using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class RoverImpact
    {
        public static List<RC.CarElement.Part> AllRoverParts;
        public static Dictionary<RC.CoreDataShop.PartType, int> countOfActivePart;
        public static Dictionary<RC.CoreDataShop.PartType, int> checkPointSavedcountOfActivePart;
        public static int GetCountOfActivePart(RC.CoreDataShop.PartType type) { throw new System.NotImplementedException(); }
    }
}

