using System.Linq;
using RC.RoverPart;

namespace RC
{
    /// <summary>
    /// The experience a profile's content is worth: completed levels, part upgrades and equipment.
    /// </summary>
    public static class ExperiencyByContentConvertor
    {
        private const int XP_PER_COMPLETED_LEVEL = 50;
        private const int XP_PER_PART_UPGRADE = 20;
        private const int XP_PER_EQUIPMENT = 10;

        public static int CalculateXPByData()
        {
            return CoreData.AllLevel.Values.Count(level => level.WasComplete) * XP_PER_COMPLETED_LEVEL
                + GamePartData.PartsLevels.Values.Sum() * XP_PER_PART_UPGRADE
                + CoreDataShop.ListPurchasedEquipmentId.Count * XP_PER_EQUIPMENT;
        }
    }
}
