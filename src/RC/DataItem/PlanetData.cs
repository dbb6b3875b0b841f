using System.Collections.Generic;

namespace RC.DataItem
{
    /// <summary>
    /// A planet of the level map and its levels (value of CoreDataShop.AllPlanets).
    /// </summary>
    public class PlanetData
    {
        public PlanetData(int id, List<int> levelsID)
        {
            ID = id;
            LevelsID = levelsID;
        }

        public int ID;
        public List<int> LevelsID;
    }
}
