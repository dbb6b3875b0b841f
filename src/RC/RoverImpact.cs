using System.Collections.Generic;
using RC.CarElement;

namespace RC
{
    /// <summary>
    /// The rover's parts in play and how many of each type are still on it.
    /// </summary>
    public static class RoverImpact
    {
        public static List<Part> AllRoverParts = new List<Part>();
        public static Dictionary<CoreDataShop.PartType, int> countOfActivePart = new Dictionary<CoreDataShop.PartType, int>();

        /// <summary>
        /// The counts when the last checkpoint was taken.
        /// </summary>
        public static Dictionary<CoreDataShop.PartType, int> checkPointSavedcountOfActivePart = new Dictionary<CoreDataShop.PartType, int>();

        public static int GetCountOfActivePart(CoreDataShop.PartType type)
        {
            int count;
            countOfActivePart.TryGetValue(type, out count);
            return count;
        }
    }
}
