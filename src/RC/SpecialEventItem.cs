using System;
using RC.DataItem;

namespace RC
{
    /// <summary>
    /// A special event: its name, the days it runs and its collectibles.
    /// </summary>
    public class SpecialEventItem
    {
        public SpecialEventItem(string name, DateTime start, DateTime end, int lootNeeded)
        {
            Name = name;
            Start = start;
            End = end;
            Loot = new SpecialLoot(name, lootNeeded);
        }

        public string Name { get; private set; }
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public SpecialLoot Loot { get; private set; }

        public bool IsActive
        {
            get { return DateTime.Now >= Start && DateTime.Now < End; }
        }
    }
}
