/*
 * Holds timer lengths in seconds and a daily schedule of spin times. It computes the seconds until
 * the next daily reset and when the next spin is due after a previous one, all in local time.
 */
using System;
using System.Collections.Generic;

public class TimerPresets
{
	public static float RestartNewDailyTime
	{
		get
		{
			// Adding a day and an hour, then cutting to midnight, gives 14 hours at 10:00. From
			// 23:00 onward it jumps to the midnight after next, giving 25 hours at 23:00.
			DateTime dayAndHourLater = DateTime.Now.AddDays(1.0).AddHours(1.0);
			DateTime targetMidnight = new DateTime(dayAndHourLater.Year, dayAndHourLater.Month, dayAndHourLater.Day, 0, 0, 0);
			return Math.Abs((float)((targetMidnight - DateTime.Now).TotalSeconds));
		}
	}

	public static DateTime TimeToGiveSpin(DateTime prevTime)
	{
		DateTime today = DateTime.Now.Date;
		// The list is sorted in place on every call. After that only the hour, minute and second
		// of each entry are used.
		TimerPresets.SpinsTimes.Sort(delegate(DateTime firstTime, DateTime secondTime)
		{
			return firstTime.CompareTo(secondTime);
		});
		// A previous spin dated before today yields today's first slot, even if that time has
		// already passed.
		if (today > prevTime)
		{
			DateTime todayFirstSlot = TimerPresets.SpinsTimes[0];
			return new DateTime(today.Year, today.Month, today.Day, todayFirstSlot.Hour, todayFirstSlot.Minute, todayFirstSlot.Second);
		}
		foreach (DateTime spinTime in TimerPresets.SpinsTimes)
		{
			// Otherwise the first later slot that same day wins. With the single 05:00 slot, a
			// spin at 04:00 gives 05:00 that day, while one at 06:00 falls through to 05:00 the
			// next day.
			if (prevTime.TimeOfDay < spinTime.TimeOfDay)
			{
				return new DateTime(prevTime.Year, prevTime.Month, prevTime.Day, spinTime.Hour, spinTime.Minute, spinTime.Second);
			}
		}
		prevTime = prevTime.AddDays(1.0);
		DateTime nextDayFirstSlot = TimerPresets.SpinsTimes[0];
		return new DateTime(prevTime.Year, prevTime.Month, prevTime.Day, nextDayFirstSlot.Hour, nextDayFirstSlot.Minute, nextDayFirstSlot.Second);
	}

	/// <summary>
	/// All these durations are seconds: 172800 is 48 hours, 600 is ten minutes, 10800 three hours,
	/// 86400 one day, 46800 thirteen hours and 7200 two hours.
	/// </summary>
	public static float Starter_pack_alarm_time = 172800f;

	public static float Life_spawntime = 600f;

	public static float Block_ad_time = 10800f;

	public static float DailyChallengeTimer = 86400f;

	public static float Restart_new_daily_notif = 46800f;

	public static float VerificationSignatureValidtime = 7200f;

	public static List<DateTime> notificationList = new List<DateTime>
	{
		new DateTime(2014, 12, 22, 16, 0, 0),
		new DateTime(2014, 12, 23, 16, 0, 0),
		new DateTime(2014, 12, 24, 16, 0, 0),
		new DateTime(2014, 12, 25, 16, 0, 0)
	};

	public static List<DateTime> SpinsTimes = new List<DateTime>
	{
		new DateTime(2000, 1, 1, 5, 0, 0)
	};
}
