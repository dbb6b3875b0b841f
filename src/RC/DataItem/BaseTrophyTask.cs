using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC.DataItem
{
    public class BaseTrophyTask
    {
        public TrophyTaskState State { get; set; }
        public RC.CoreDataShop.TrophyTask ID { get; }
        public string LocalizationCodeDescription { get; }
        public RC.ExperienceItem Experience { get; }
        public enum TrophyTaskDataType
        {
            State, none
        }
        public enum TrophyTaskState
        {
            NOT_COMPLETE, none
        }
    }
}

