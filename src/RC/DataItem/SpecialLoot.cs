using System.Collections.Generic;

namespace RC.DataItem
{
    /// <summary>
    /// The collectibles of a special event: which ids were found, kept in prefs under the event's name.
    /// </summary>
    public class SpecialLoot
    {
        private readonly string eventName;
        private Dictionary<string, bool> foundedLoots;

        public SpecialLoot(string eventName, int specialLootNeeded)
        {
            this.eventName = eventName;
            SpecialLootNeeded = specialLootNeeded;
        }

        /// <summary> Read from prefs on first use. </summary>
        private Dictionary<string, bool> founded
        {
            get
            {
                if (foundedLoots == null)
                    foundedLoots = CoreDataLoader.GetLootsByEventName(eventName);
                return foundedLoots;
            }
        }

        public bool WasFounded(string id)
        {
            return founded.ContainsKey(id);
        }

        public void SetLootFounded(string id)
        {
            if (WasFounded(id))
                return;
            founded.Add(id, true);
            CoreDataSaver.SetLootsByEventName(eventName, founded);
        }

        public int SpecialLootsFounded
        {
            get { return founded.Count; }
        }

        public int SpecialLootNeeded { get; private set; }
    }
}
