namespace RC.GameMode
{
    /// <summary>
    /// The attempts ("lives") of a game mode and what buying more costs.
    /// </summary>
    public interface IDataOfGameMode
    {
        RC.Currency.CurrencyItem AttemptsPrice { get; }
        void OnBuyAttempts();
        int Attempts { get; set; }
        int AttemptsBigIcon { get; }
    }
}
