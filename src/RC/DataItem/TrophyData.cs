using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem
{
    public class TrophyData
    {
        public void SetState(TrophyState state) { throw new System.NotImplementedException(); }
        public TrophyState State { get; }
        public int ID { get; }
        public string Name { get; }
        public string LocalizationCodeName { get; }
        public enum TrophyDataType
        {
            State, none
        }
        public enum TrophyState
        {
            NOT_COMPLETE, none
        }
    }
}

