/// <summary>
/// PlayerPrefs key names. Each key's value is its own name.
/// </summary>
public class MyPlayerPrefs
{
	public const string coins = "coins";
	public const string doubleTime = "doubleTime";
	public const string doubleStamina = "doubleStamina";
	public const string doubleHealth = "doubleHealth";
	public const string removeAds = "removeAds";
	public const string LevelsUnlocked1 = "LevelsUnlocked1";
	public const string LevelsUnlocked2 = "LevelsUnlocked2";
}
