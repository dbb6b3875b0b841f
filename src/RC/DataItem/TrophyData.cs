using System.Collections.Generic;

namespace RC.DataItem
{
    /// <summary>
    /// A trophy of a trophy pack and its state (value of CoreDataShop.AllTrophies).
    /// </summary>
    public class TrophyData
    {
        public TrophyData(int id, string name, string localizationCodeName)
        {
            ID = id;
            Name = name;
            LocalizationCodeName = localizationCodeName;
            State = TrophyState.NOT_COMPLETE;
        }

        public void SetState(TrophyState state)
        {
            State = state;
        }

        public TrophyState State { get; private set; }
        public int ID { get; private set; }
        public string Name { get; private set; }
        public string LocalizationCodeName { get; private set; }

        /// <summary> The number of a saved trophy entry ("number=value"). </summary>
        public enum TrophyDataType
        {
            none = 0,
            State = 1
        }

        public enum TrophyState
        {
            none = 0,
            NOT_COMPLETE = 1,
            COMPLETE = 2
        }
    }
}
