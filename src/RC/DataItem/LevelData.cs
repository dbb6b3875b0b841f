/*
 * Holds one level's purchase state, records and lifetime statistics as public fields. Three
 * constructors exist: an empty one, a short one for a level that has only its id and flags, and a
 * full one that sets every field. DataType gives each saved field a fixed number for its
 * "number=value" entry.
 */
using System.Collections.Generic;

namespace RC.DataItem
{
    /// <summary>
    /// The saved record of one level (value of CoreData.AllLevel).
    /// </summary>
    public class LevelData
    {
        public LevelData()
        {
            // Creating the list here means the parameterless and short constructors never leave
            // RecordTimePoint null.
            RecordTimePoint = new List<double>();
        }

        /// <summary>
        /// Chaining to this() creates RecordTimePoint; every field not passed keeps its default of
        /// 0 or false.
        /// </summary>
        public LevelData(int levelId, bool purchased, bool wasComplete) : this()
        {
            LevelId = levelId;
            Purchased = purchased;
            WasComplete = wasComplete;
        }

        /// <summary>
        /// This constructor does not chain to this(). RecordTimePoint is the caller's own list
        /// object, so a null argument stays null and later changes to that list show here.
        /// Parameters follow DataType's numbering, with recordTimePoint in the place of the unused
        /// number 9.
        /// </summary>
        public LevelData(int levelId, bool purchased, float recordMileage, float recordFlightTime, float maxLenght, int userLevel, int countOfTry, bool wasComplete, List<double> recordTimePoint, int totalRaceStarts, int totalDeathsByGazoline, int totalDeathsByPilotDown, int totalPartsWereBrake, int totalFinishLevelCount, int totalCoinsCollected, int totalJerrycansCollected, float totalFlyTime, float totalDistanceTravelled, int totalDeliveredSkullFrame, bool unlockedByUserLevel)
        {
            LevelId = levelId;
            Purchased = purchased;
            RecordMileage = recordMileage;
            RecordFlightTime = recordFlightTime;
            MaxLenght = maxLenght;
            UserLevel = userLevel;
            CountOfTry = countOfTry;
            WasComplete = wasComplete;
            RecordTimePoint = recordTimePoint;
            TotalRaceStarts = totalRaceStarts;
            TotalDeathsByGazoline = totalDeathsByGazoline;
            TotalDeathsByPilotDown = totalDeathsByPilotDown;
            TotalPartsWereBrake = totalPartsWereBrake;
            TotalFinishLevelCount = totalFinishLevelCount;
            TotalCoinsCollected = totalCoinsCollected;
            TotalJerrycansCollected = totalJerrycansCollected;
            TotalFlyTime = totalFlyTime;
            TotalDistanceTravelled = totalDistanceTravelled;
            TotalDeliveredSkullFrame = totalDeliveredSkullFrame;
            UnlockedByUserLevel = unlockedByUserLevel;
        }

        public List<double> RecordTimePoint;
        public int LevelId;
        public float RecordMileage;
        public float RecordFlightTime;
        public int UserLevel;
        public bool Purchased;
        public float MaxLenght;
        public int CountOfTry;
        public bool WasComplete;
        public int TotalRaceStarts;
        public int TotalDeathsByGazoline;
        public int TotalDeathsByPilotDown;
        public int TotalPartsWereBrake;
        public int TotalFinishLevelCount;
        public int TotalCoinsCollected;
        public int TotalJerrycansCollected;
        public float TotalFlyTime;
        public float TotalDistanceTravelled;
        public int TotalDeliveredSkullFrame;
        public bool UnlockedByUserLevel;

        /// <summary>
        /// The field numbers of a saved level entry ("number=value").
        /// </summary>
        public enum DataType
        {
            /// <summary>
            /// These numbers are written into saved entries, so renumbering a member would make
            /// existing saves load into a different field.
            /// </summary>
            LevelId = 1,
            Purchased = 2,
            RecordMileage = 3,
            RecordFlightTime = 4,
            MaxLenght = 5,
            UserLevel = 6,
            CountOfTry = 7,
            WasComplete = 8,
            /// <summary>
            /// Number 9 has no member; TotalRaceStarts continues at 10.
            /// </summary>
            TotalRaceStarts = 10,
            TotalDeathsByGazoline = 11,
            TotalDeathsByPilotDown = 12,
            TotalPartsWereBrake = 13,
            TotalFinishLevelCount = 14,
            TotalCoinsCollected = 15,
            TotalJerrycansCollected = 16,
            TotalFlyTime = 17,
            TotalDistanceTravelled = 18,
            TotalDeliveredSkullFrame = 19,
            UnlockedByUserLevel = 20
        }
    }
}
