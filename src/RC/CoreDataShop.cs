using System;
using System.Collections.Generic;
using RC.Currency;
using RC.DataItem;
using RC.DataItem.Purchase;
using RC.RoverPart;
using UnityEngine;

namespace RC
{
    /// <summary>
    /// The shop's catalogue (filled from Resources/Data by CoreDataAssetLoader), the store products,
    /// loot values and the player's equipment.
    /// </summary>
    public static class CoreDataShop
    {
        public static SpecialEventItem Xmas2016EventItem = new SpecialEventItem("Xmas2016", new DateTime(2016, 12, 20), new DateTime(2017, 1, 16), 20);

        /// <summary> Coins in one drop box. </summary>
        public static int CoinsInDropBox = 15;

        /// <summary> Coins per money loot. </summary>
        public static Dictionary<BaseLoot.LootType, int> LootCoins = new Dictionary<BaseLoot.LootType, int>
        {
            { BaseLoot.LootType.Money01, 1 },
            { BaseLoot.LootType.Money03, 3 },
            { BaseLoot.LootType.Money05, 5 }
        };

        public static Dictionary<PartType, PartData> AllParts = new Dictionary<PartType, PartData>();
        public static Dictionary<int, EquipComplect> AllEquipComplect = new Dictionary<int, EquipComplect>();
        public static Dictionary<int, TrophyData> AllTrophies = new Dictionary<int, TrophyData>();
        public static Dictionary<TrophyTask, BaseTrophyTask> AllTrophyTask = new Dictionary<TrophyTask, BaseTrophyTask>();
        public static Dictionary<int, PlanetData> AllPlanets = new Dictionary<int, PlanetData>();

        /// <summary> Owned equipment ids. </summary>
        public static List<int> ListPurchasedEquipmentId = new List<int>();

        /// <summary> The equipment id worn in each slot. </summary>
        public static Dictionary<EquipmentPackType, int> ActiveEquipmentPack = new Dictionary<EquipmentPackType, int>();

        public static Dictionary<PartType, int> PartsForStarterPack = new Dictionary<PartType, int>
        {
            { PartType.cabin, 1 },
            { PartType.turbine, 1 },
            { PartType.wheel_base, 4 }
        };

        public static List<int> EquipmentsForStarterPack = new List<int> { 121, 165 };

        public static Dictionary<PurchaseType, PurchaseInfo> Purchases = new Dictionary<PurchaseType, PurchaseInfo>
        {
            { PurchaseType.STARTER_PACK, new InApplicationPurchaseInfo("starter_pack", provideStarterPack) },
            { PurchaseType.CRYSTAL_SACK, new CurrencyPurchaseInfo("crystal_sack", new CurrencyItem(500, CurrencyType.CRYSTALS), new CurrencyItem(100, CurrencyType.CRYSTALS)) }
        };

        /// <summary> Raised after the store answered a purchase. </summary>
        public static Action PurchasesWasUpdated = () => { };

        /// <summary> Gives the player an equipment item (marked new) unless already owned. </summary>
        public static void PurchaseEquipment(int equipmentId)
        {
            if (ListPurchasedEquipmentId.Contains(equipmentId))
                return;
            ListPurchasedEquipmentId.Add(equipmentId);
            CoreDataSaver.SavePurchasedEquipment();
            CoreDataSaver.SaveIsEquipmentNew(equipmentId, true);
        }

        /// <summary> The pref named by the product id marks the pack as bought; the loader provides it again from that mark. </summary>
        private static void provideStarterPack()
        {
            PlayerPrefs.SetInt(((InApplicationPurchaseInfo)Purchases[PurchaseType.STARTER_PACK]).ProductID, 1);
            GamePartData.ProvidePartsPack(PartsForStarterPack, EquipmentsForStarterPack, true);
        }

        public enum EquipmentElementType
        {
            hero_head, hero_neck, hero_arm, hero_backarm, hero_foot, hero_backfoot, hero_forearm, hero_backforearm, hero_leg, hero_backleg, hero_belly, hero_ass, hero_torso, hero_cockpit
        }

        /// <summary> Saved as int. </summary>
        public enum EquipmentPackType
        {
            helmet = 0,
            bottom_part = 1,
            top_part = 2,
            cockpit = 3
        }

        /// <summary> Saved as int and used as the part's gift id; 0 is an empty cell of the rover zone. </summary>
        public enum PartType
        {
            box_base = 1,
            battery_base = 2,
            wheel_base = 3,
            cabin = 4,
            turbine = 5
        }

        public enum PurchaseType
        {
            STARTER_PACK, CRYSTAL_SACK
        }

        /// <summary> Saved as int. </summary>
        public enum TrophyTask
        {
            finish_first_level = 1,
            buy_first_part = 2,
            fly_five_seconds = 3,
            complete_daily_challenge = 4
        }
    }
}
