/*
 * Relays GlobalTimeCounter's alarm and new-day events to static actions that other code can hook,
 * subscribing in Start and unsubscribing in OnDestroy.
 */
using System;
using UnityEngine;

namespace TORVATIA
{
    /// <summary>
    /// Класс-компонент обертка для дельгат будильника
    /// </summary>
    public class AlarmListner : MonoBehaviour
    {

        #region public values

        /// <summary>
        /// Each action starts as an empty lambda, so it can be invoked without a null check.
        /// </summary>
        public static Action<string> OnAlarmAction = (alarmID) => { };
        public static Action NewDayHasCome = () => { };
        public static Action CheckAlarms = () => { };

        #endregion

        #region MonoBehaviour

        /// <summary>
        /// Unsubscribing stops GlobalTimeCounter from calling into a destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            GlobalTimeCounter.AlarmActivate -= onAlarmAction;
            GlobalTimeCounter.NewDayHasCome -= newDayHasCome;
        }

        private void Start()
        {
            GlobalTimeCounter.AlarmActivate += onAlarmAction;
            GlobalTimeCounter.NewDayHasCome += newDayHasCome;

            CheckAlarms();
        }

        #endregion

        #region private methods

        private void onAlarmAction(string alarmID)
        {
            OnAlarmAction(alarmID);
            // Listeners hear the alarm first, and the starter-pack alarm also stores a completion
            // flag in PlayerPrefs.
            if (alarmID.Equals("starterPackAlarm"))
            {
                PlayerPrefs.SetInt("StarterPackComplete", 1);
            }
        }

        /// <summary>
        /// Listeners are notified before today's purchase count is reset to zero and saved.
        /// </summary>
        private void newDayHasCome()
        {
            NewDayHasCome();
            ChallengeData.TodayLiveBoughtCount = 0;
            RC.CoreDataSaver.SaveMoonTodayLiveBoughtCount();
        }

        #endregion
    }
}
