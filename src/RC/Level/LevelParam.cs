using System;
using System.Collections.Generic;

namespace RC.Level
{
    /// <summary>
    /// The level being played (CoreData.CurrentLevel): the run's telemetry, fuel and coins, and the
    /// level's saved records and counters.
    /// </summary>
    [Serializable]
    public class LevelParam
    {
        private float energyValue;

        /// <summary>
        /// The fuel in the tank, never below 0. Each set raises energyWasChanged; a set that empties
        /// a tank that was not empty raises energyIsEmpty.
        /// </summary>
        public float energy
        {
            get { return energyValue; }
            set
            {
                bool wasEmpty = energyValue <= 0f;
                energyValue = Math.Max(value, 0f);
                energyWasChanged(this, EventArgs.Empty);
                if (energyValue <= 0f && !wasEmpty)
                    energyIsEmpty(this, EventArgs.Empty);
            }
        }

        public event EventHandler energyIsEmpty = delegate { };
        public event EventHandler energyWasChanged = delegate { };

        public float energyLimit;
        public float energyRealLimit;

        /// <summary> Adds coins picked up in this run. </summary>
        public void addCoin(int coins)
        {
            Coin += coins;
        }

        public int Coin;
        public int countOfBox;
        public float flightTime;
        public float mileageVector;
        public float altitude;
        public float maxLevelLenght;
        public float mileage;
        public float progress;
        public bool turboIsActivated;
        public bool anyPartWasBroken;
        public bool alreadyActiveVideo;
        public int CountOfUsingCheckpoint;
        public int countOfRefuel;

        /// <summary> The stopwatch time at each 100 m of this run. </summary>
        public List<double> RealTimePoint = new List<double>();

        /// <summary> Raised after a point was added to RealTimePoint. </summary>
        public Action RealTimePointWasChanged = () => { };

        public SpecialEventItem SpecialEvent;

        public int levelID;
        public bool purchased;
        public float recordMileage;
        public float recordFlightTime;
        public int userLevel;
        public int countOfTry;
        public bool missionWasComplete;
        public bool unlockedByUserLevel;
        public List<double> RecordTimePoint = new List<double>();

        public int totalRaceStarts;
        public int totalDeathsByGazoline;
        public int totalDeathsByPilotDown;
        public int totalPartsWereBrake;
        public int totalFinishLevelCount;
        public int totalCoinsCollected;
        public int totalJerrycansCollected;
        public float totalFlyTime;
        public float totalDistanceTravelled;
        public int totalDeliveredSkullFrame;
    }
}
