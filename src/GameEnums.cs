/// <summary>
/// The PlayerPrefs key names the scripts save under.
/// </summary>
public class GameEnums
{
	/// <summary>
	/// Gui_PlayArea adds the run's coins to this key when the player leaves for the menu.
	/// </summary>
	public const string Coins = "Coins";
	/// <summary>
	/// The unlock keys run from Char2 to Char7; there is no key for the first character.
	/// </summary>
	public const string Char2Unlocked = "Char2Unlocked";
	public const string Char3Unlocked = "Char3Unlocked";
	public const string Char4Unlocked = "Char4Unlocked";
	public const string Char5Unlocked = "Char5Unlocked";
	public const string Char6Unlocked = "Char6Unlocked";
	public const string Char7Unlocked = "Char7Unlocked";
	public const string TotalUnlockedChars = "TotalUnlockedChars";
	public const string IsAppStart = "IsAppStart";
	public const string specialCandies = "specialCandies";
	/// <summary>
	/// Gui_PlayArea offers Continue only while this is above zero, and each continue takes one key.
	/// </summary>
	public const string Keys = "Keys";
	public const string Distance = "Distance";
	public const string freeCoins1 = "freeCoins1";
	public const string freeCoins2 = "freeCoins2";
	public const string freeCoins3 = "freeCoins3";
}
