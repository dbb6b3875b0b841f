using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem
{
    public class LevelData
    {
        public LevelData(int levelId, bool purchased, bool wasComplete) { }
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
        public LevelData() { }
        public LevelData(int levelId, bool purchased, float recordMileage, float recordFlightTime, float maxLenght, int userLevel, int countOfTry, bool wasComplete, List<double> recordTimePoint, int totalRaceStarts, int totalDeathsByGazoline, int totalDeathsByPilotDown, int totalPartsWereBrake, int totalFinishLevelCount, int totalCoinsCollected, int totalJerrycansCollected, float totalFlyTime, float totalDistanceTravelled, int totalDeliveredSkullFrame, bool unlockedByUserLevel) { }
        public enum DataType
        {
            LevelId, RecordMileage, RecordFlightTime, UserLevel, Purchased, MaxLenght, CountOfTry, WasComplete, TotalRaceStarts, TotalDeathsByGazoline, TotalDeathsByPilotDown, TotalPartsWereBrake, TotalFinishLevelCount, TotalCoinsCollected, TotalJerrycansCollected, TotalFlyTime, TotalDistanceTravelled, TotalDeliveredSkullFrame, UnlockedByUserLevel
        }
    }
}

