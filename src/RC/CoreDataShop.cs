using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class CoreDataShop
    {
        public static RC.SpecialEventItem Xmas2016EventItem;
        public static int CoinsInDropBox;
        public static Dictionary<BaseLoot.LootType, int> LootCoins;
        public static Dictionary<PartType, RC.DataItem.PartData> AllParts;
        public static List<int> ListPurchasedEquipmentId;
        public static Dictionary<EquipmentPackType, int> ActiveEquipmentPack;
        public static Dictionary<PurchaseType, RC.DataItem.Purchase.PurchaseInfo> Purchases;
        public static Dictionary<PartType, int> PartsForStarterPack;
        public static List<int> EquipmentsForStarterPack;
        public static Dictionary<int, RC.DataItem.TrophyData> AllTrophies;
        public static Dictionary<TrophyTask, RC.DataItem.BaseTrophyTask> AllTrophyTask;
        public static Dictionary<int, EquipComplect> AllEquipComplect;
        public static Action PurchasesWasUpdated;
        public static void PurchaseEquipment(int equipmentId) { throw new System.NotImplementedException(); }
        public enum EquipmentElementType
        {
            hero_head, hero_neck, hero_arm, hero_backarm, hero_foot, hero_backfoot, hero_forearm, hero_backforearm, hero_leg, hero_backleg, hero_belly, hero_ass, hero_torso, hero_cockpit
        }
        public enum EquipmentPackType
        {
            helmet, bottom_part, top_part, cockpit
        }
        public enum PartType
        {
            box_base, battery_base, wheel_base, cabin, turbine
        }
        public enum PurchaseType
        {
            STARTER_PACK, CRYSTAL_SACK
        }
        public enum TrophyTask
        {
            None
        }
    }
}

