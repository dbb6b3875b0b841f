using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.RoverPart
{
    public static class GamePartData
    {
        public static Dictionary<RC.CoreDataShop.PartType, int> UserParts;
        public static Dictionary<RC.CoreDataShop.PartType, bool> NewParts;
        public static Dictionary<RC.CoreDataShop.PartType, int> PartsLevels;
        public static void UserPartsWasLoaded() { throw new System.NotImplementedException(); }
        public static void AddNewPart(RC.CoreDataShop.PartType type) { throw new System.NotImplementedException(); }
        public static void ProvidePartsPack(Dictionary<RC.CoreDataShop.PartType, int> parts, List<int> equipments, bool showSplash) { throw new System.NotImplementedException(); }
    }
}

