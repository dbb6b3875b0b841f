using System.Collections.Generic;

namespace RC.DataItem
{
    /// <summary>
    /// One equipment item: the sprite it puts on each body element.
    /// </summary>
    public class EquipmentData
    {
        public EquipmentData(int id)
        {
            ID = id;
            Parts = new Dictionary<CoreDataShop.EquipmentElementType, int>();
        }

        public int ID;
        public Dictionary<CoreDataShop.EquipmentElementType, int> Parts;
    }
}
