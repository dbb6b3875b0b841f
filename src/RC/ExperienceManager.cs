using RC.UI;
using UnityEngine;

namespace RC
{
    /// <summary>
    /// The player's level and experience, kept in prefs ("Level", "Experience", "ExperienceTotal")
    /// and read from them on first use.
    /// </summary>
    public static class ExperienceManager
    {
        /// <summary> Experience to go from level n to n + 1 is n times this. </summary>
        private const int EXPERIENCE_PER_LEVEL = 100;

        private static bool loaded;
        private static int level;
        private static int experience;
        private static int experienceTotal;

        public static int Level
        {
            get { load(); return level; }
        }

        /// <summary> Experience gathered inside the current level. </summary>
        public static int Experience
        {
            get { load(); return experience; }
        }

        public static int ExperienceTotal
        {
            get { load(); return experienceTotal; }
        }

        /// <summary> Drops the values in memory; the next use reads them from prefs again. </summary>
        public static void ResetExpAndLvl()
        {
            loaded = false;
        }

        /// <summary> Adds the experience and raises the level as often as it fills up. </summary>
        public static void AddExperience(ExperienceItem item, string reason)
        {
            load();
            experienceTotal += item.Experience;
            experience += item.Experience;
            while (experience >= EXPERIENCE_PER_LEVEL * level)
            {
                experience -= EXPERIENCE_PER_LEVEL * level;
                level++;
            }
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("Experience", experience);
            PlayerPrefs.SetInt("ExperienceTotal", experienceTotal);
            if (SplashDevMenu.isLogDebugInfo)
                Debug.Log("ExperienceManager.AddExperience : " + item.Experience + " for " + reason + ", level " + level + " total " + experienceTotal);
        }

        /// <summary>
        /// Experience for content gathered before it was counted (a merged profile): added as
        /// AddExperience, and the levels it gives are taken as already shown.
        /// </summary>
        public static void AddExperienceForOldUsers(ExperienceItem item, string reason)
        {
            AddExperience(item, reason);
            PlayerPrefs.SetInt("SplashLevelUpPrevLevel", level);
        }

        private static void load()
        {
            if (loaded)
                return;
            level = PlayerPrefs.GetInt("Level", 1);
            experience = PlayerPrefs.GetInt("Experience", 0);
            experienceTotal = PlayerPrefs.GetInt("ExperienceTotal", 0);
            loaded = true;
        }

        public enum REASON_OF_CHANGE
        {
            trophy
        }
    }
}
