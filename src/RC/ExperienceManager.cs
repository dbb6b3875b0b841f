using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public static class ExperienceManager
    {
        public static int Level { get; }
        public static int Experience { get; }
        public static int ExperienceTotal { get; }
        public static void ResetExpAndLvl() { throw new System.NotImplementedException(); }
        public static void AddExperienceForOldUsers(RC.ExperienceItem item, string reason) { throw new System.NotImplementedException(); }
        public static void AddExperience(RC.ExperienceItem item, string reason) { throw new System.NotImplementedException(); }
        public enum REASON_OF_CHANGE
        {
            trophy
        }
    }
}

