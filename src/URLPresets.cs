/// <summary>
/// Collects fixed web addresses as static readonly strings, which cannot be reassigned after type
/// initialization. They cover store pages and review links for both mobile stores, social and forum
/// pages, a privacy policy text file and a chat invite link. The two video search entries carry
/// percent-encoded query strings with the embedded markers #n# and #txt#. Nothing in this class
/// replaces those markers, so whatever code opens these addresses has to substitute a value first.
/// </summary>
public static class URLPresets
{
	public static readonly string AppStore_ParkingMania = "https://itunes.apple.com/app/parking-mania-free/id466260931";

	public static readonly string AppStore_DeadAhead = "https://itunes.apple.com/app/dead-ahead/id594482571";

	public static readonly string AppStore_DeadAheadWarFare = "https://itunes.apple.com/app/dead-ahead-zombie-warfare/id1017311881";

	public static readonly string AppStore_Rate_RoverCraft = "https://itunes.apple.com/app/id881330346?action=write-review";

	public static readonly string GooglePlay_ParkingMania = "https://play.google.com/store/apps/details?id=com.zalrizo.parkingmaniafree.android.rowgplay";

	public static readonly string GooglePlay_DeadAhead = "https://play.google.com/store/apps/details?id=com.torralio.DeadAheadTactics";

	public static readonly string GooglePlay_Rate_RoverCraft = "https://play.google.com/store/apps/details?id=com.torralio.rovercraft.gplay";

	public static readonly string Facebook_Page_RoverCraft = "https://facebook.com/rovercraft";

	public static readonly string Facebook_Like_RoverCraft = "https://facebook.com/pages/RoverCraft/806308779381443";

	public static readonly string Forums_Page_RoverCraft = "http://forum.studio.example/forums/8-RoverCraft";

	public static readonly string EveryplayDailyRequest = "https://everyplay.com/search?type=video&game_id=7584&sort=%7B%22metadata.location%22:%22desc%22%7D&flatten=false&filter=%7B%22metadata.location%22:%22Day:%20#n#%22%7D";

	public static readonly string EveryplayLevelRequest = "https://everyplay.com/search?type=video&game_id=7584&sort=%7B%22created_at%22%3A%22desc%22%7D&flatten=false&filter=%7B%22metadata.location%22%3A%22#txt#%22%7D";

	public static readonly string PrivacyFullText = "http://studio.example/privacy_policy.txt";

	public static readonly string DiscordSite = "https://discord.gg/NfqqAen";
}
