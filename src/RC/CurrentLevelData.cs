using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class CurrentLevelData
    {
        public RC.SpecialEventItem SpecialEvent;
        public float energy;
        public float energyRealLimit;
        public int totalJerrycansCollected;
        public void addCoin(int coins) { throw new System.NotImplementedException(); }
        public int totalCoinsCollected;
        public int countOfBox;
        public EventHandler energyIsEmpty;
        public EventHandler energyWasChanged;
        public float flightTime;
        public float totalFlyTime;
        public float mileageVector;
        public float altitude;
        public float maxLevelLenght;
        public float mileage;
        public float totalDistanceTravelled;
        public List<double> RealTimePoint;
        public void RealTimePointWasChanged() { throw new System.NotImplementedException(); }
        public int levelID;
        public bool purchased;
        public float recordMileage;
        public float recordFlightTime;
        public int userLevel;
        public int countOfTry;
        public bool missionWasComplete;
        public List<double> RecordTimePoint;
        public int totalRaceStarts;
        public int totalDeathsByGazoline;
        public int totalDeathsByPilotDown;
        public int totalPartsWereBrake;
        public int totalFinishLevelCount;
        public int totalDeliveredSkullFrame;
        public bool unlockedByUserLevel;
        public float energyLimit;
        public bool turboIsActivated;
        public bool anyPartWasBroken;
        public int Coin;
        public float progress;
        public int CountOfUsingCheckpoint;
        public int countOfRefuel;
        public bool alreadyActiveVideo;
    }
}

