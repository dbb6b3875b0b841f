using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class CoreDataAssetLoader
    {
        public static void loadEquipmentAsset() { throw new System.NotImplementedException(); }
        public static void loadPartsAsset() { throw new System.NotImplementedException(); }
        public static void loadTrophyTaskAsset() { throw new System.NotImplementedException(); }
        public static void loadTrophyPackAsset() { throw new System.NotImplementedException(); }
        public static void loadPlanetConfigAsset() { throw new System.NotImplementedException(); }
    }
}

