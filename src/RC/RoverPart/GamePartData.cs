using System;
using System.Collections.Generic;

namespace RC.RoverPart
{
    /// <summary>
    /// The player's rover parts: counts, upgrade levels and "new" flags by part type.
    /// </summary>
    public static class GamePartData
    {
        public static Dictionary<CoreDataShop.PartType, int> UserParts = new Dictionary<CoreDataShop.PartType, int>();
        public static Dictionary<CoreDataShop.PartType, bool> NewParts = new Dictionary<CoreDataShop.PartType, bool>();
        public static Dictionary<CoreDataShop.PartType, int> PartsLevels = new Dictionary<CoreDataShop.PartType, int>();

        /// <summary> Raised when the loader has read the parts. </summary>
        public static Action UserPartsWasLoaded = () => { };

        /// <summary> One more part of the type, marked new; both saved at once. </summary>
        public static void AddNewPart(CoreDataShop.PartType type)
        {
            int count;
            UserParts.TryGetValue(type, out count);
            UserParts[type] = count + 1;
            NewParts[type] = true;
            CoreDataSaver.SavePart(type, count + 1);
            CoreDataSaver.SaveIsPartNew(type, true);
        }

        /// <summary>
        /// Tops the player's parts up to the pack's counts and gives its equipment, so providing the
        /// same pack again gives nothing more. Parts given are marked new only with showSplash (a silent
        /// restore leaves them seen).
        /// </summary>
        public static void ProvidePartsPack(Dictionary<CoreDataShop.PartType, int> parts, List<int> equipments, bool showSplash)
        {
            foreach (var part in parts)
            {
                int count;
                UserParts.TryGetValue(part.Key, out count);
                if (count >= part.Value)
                    continue;
                for (; count < part.Value; count++)
                {
                    AddNewPart(part.Key);
                }
                if (!showSplash)
                {
                    NewParts[part.Key] = false;
                    CoreDataSaver.SaveIsPartNew(part.Key, false);
                }
            }
            foreach (int equipmentId in equipments)
            {
                CoreDataShop.PurchaseEquipment(equipmentId);
            }
        }
    }
}
