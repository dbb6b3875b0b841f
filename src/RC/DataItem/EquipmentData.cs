using System.Collections.Generic;

namespace RC.DataItem
{
    /// <summary>
    /// One equipment item: the slot it fills and the sprite it puts on each body element.
    /// </summary>
    public class EquipmentData
    {
        public EquipmentData(int id, CoreDataShop.EquipmentPackType packType)
        {
            ID = id;
            PackType = packType;
            Parts = new Dictionary<CoreDataShop.EquipmentElementType, int>();
        }

        public int ID;
        public CoreDataShop.EquipmentPackType PackType;
        public Dictionary<CoreDataShop.EquipmentElementType, int> Parts;
    }
}
