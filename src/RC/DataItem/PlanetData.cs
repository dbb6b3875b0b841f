using System.Collections.Generic;
using RC.Currency;

namespace RC.DataItem
{
    /// <summary>
    /// A planet of the level map: its levels and the price that unlocks it (value of CoreDataShop.AllPlanets).
    /// </summary>
    public class PlanetData
    {
        public PlanetData(int id, string name, List<int> levelsID, CurrencyItem price)
        {
            ID = id;
            Name = name;
            LevelsID = levelsID;
            Price = price;
        }

        public int ID;
        public string Name;
        public List<int> LevelsID;
        public CurrencyItem Price;
    }
}
