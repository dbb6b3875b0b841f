namespace RC.Currency
{
	/// <summary> The game's currencies; their names are saved ("Currency_COINS", sync "acc_COINS"). </summary>
	public enum CurrencyType
	{
		COINS, CRYSTALS
	}
}
