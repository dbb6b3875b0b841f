using RC;
using RC.Currency;
using UnityEngine;

/// <summary>
/// The attempts and level statuses of a challenge game mode (moon challenges, tournament).
/// </summary>
public class ChallengeData : RC.GameMode.IDataOfGameMode
{
    /// <summary> Attempts added by one purchase or one rewarded video. </summary>
    public const int LIFE_BUY_COUNT = 3;

    /// <summary> Attempts bought today; a new day resets it. </summary>
    public static int TodayLiveBoughtCount;

    /// <summary> Tries of each daily challenge level. </summary>
    public static int[] TotalCountOfTry = new int[0];

    private readonly string prefsPrefix;
    private readonly CurrencyItem attemptsPrice;
    private int attempts;
    private ChallengeStatus[] levelsStatus;

    /// <summary> prefsPrefix: the mode's prefs keys are prefsPrefix + "Attempts" and prefsPrefix + "ChallengeLevelsStatus". </summary>
    public ChallengeData(string prefsPrefix, int maxAttempts, CurrencyItem attemptsPrice, int attemptsBigIcon)
    {
        this.prefsPrefix = prefsPrefix;
        this.attemptsPrice = attemptsPrice;
        MaxAttempts = maxAttempts;
        AttemptsBigIcon = attemptsBigIcon;
        attempts = maxAttempts;
    }

    /// <summary> Saved at once. </summary>
    public int Attempts
    {
        get { return attempts; }
        set
        {
            attempts = value;
            PlayerPrefs.SetInt(prefsPrefix + "Attempts", value);
        }
    }

    public int MaxAttempts { get; private set; }

    /// <summary> The status of each challenge level; saved at once. </summary>
    public ChallengeStatus[] LevelsStatus
    {
        get { return levelsStatus; }
        set
        {
            levelsStatus = value;
            CoreDataSaver.SaveChallengLevels(prefsPrefix + "ChallengeLevelsStatus", value);
        }
    }

    /// <summary> Each purchase of the day costs the base price once more: the third costs three times it. </summary>
    public CurrencyItem AttemptsPrice
    {
        get { return new CurrencyItem(attemptsPrice.Money * (TodayLiveBoughtCount + 1), attemptsPrice.CurrencyType); }
    }

    public void OnBuyAttempts()
    {
        TodayLiveBoughtCount++;
        CoreDataSaver.SaveMoonTodayLiveBoughtCount();
    }

    public int AttemptsBigIcon { get; private set; }

    /// <summary> Saved as int. </summary>
    public enum ChallengeStatus
    {
        LOCKED = 0,
        UNLOCKED = 1,
        COMPLETED = 2
    }
}
