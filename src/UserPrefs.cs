using UnityEngine;

/// <summary>
/// The player's saved settings, wallet and progress. Load reads them from PlayerPrefs (the defaults
/// below for missing keys), Save writes them back. Bools are kept as 0 or 1, arrays as one
/// comma-separated string.
/// </summary>
public static class UserPrefs {

	public static bool isSoundEnabled = true;
	public static int currentMissionNo = 1;
	public static int totalCash;
	public static int totalSkulls;
	public static int userEnergy = 100;
	public static float timeToRefill;														//seconds until the energy is full again
	public static int[] unlockedWeapons = { 1, 0, 0, 0, 0, 0 };								//gun ids, one slot per weapon of the catalogue
	public static int unlockedWeaponsCount = 1;												//the first this many unlockedWeapons are unlocked
	public static int currentShieldType;
	public static int totalGernades;
	public static int totalHealthKits;
	public static int timeFreezers;
	public static bool isCoinsPurchsed;
	public static bool isIgnoreAds;
	public static bool isTutorialCompleted;
	/// <summary>
	/// A ToBinary value is a long, which PlayerPrefs cannot hold as an int, so it is kept as text.
	/// </summary>
	public static string adLastTime = "0";													//DateTime.ToBinary of the last video ad
	public static int experiencePoints;

	/// <summary>
	/// Each default matches the field's initial value, so a fresh install reads the same as before
	/// Load. Keys must match those in Save.
	/// </summary>
	public static void Load()
	{
		// Any stored value other than 1 reads as false.
		isSoundEnabled = PlayerPrefs.GetInt("isSoundEnabled", 1) == 1;
		currentMissionNo = PlayerPrefs.GetInt("currentMissionNo", 1);
		totalCash = PlayerPrefs.GetInt("totalCash", 0);
		totalSkulls = PlayerPrefs.GetInt("totalSkulls", 0);
		userEnergy = PlayerPrefs.GetInt("userEnergy", 100);
		timeToRefill = PlayerPrefs.GetFloat("timeToRefill", 0f);
		// The array takes its length from the saved string, not a fixed six; every entry must
		// parse as an int or Load throws.
		unlockedWeapons = System.Array.ConvertAll(PlayerPrefs.GetString("unlockedWeapons", "1,0,0,0,0,0").Split(','), int.Parse);
		unlockedWeaponsCount = PlayerPrefs.GetInt("unlockedWeaponsCount", 1);
		currentShieldType = PlayerPrefs.GetInt("currentShieldType", 0);
		totalGernades = PlayerPrefs.GetInt("totalGernades", 0);
		totalHealthKits = PlayerPrefs.GetInt("totalHealthKits", 0);
		timeFreezers = PlayerPrefs.GetInt("timeFreezers", 0);
		isCoinsPurchsed = PlayerPrefs.GetInt("isCoinsPurchsed", 0) == 1;
		isIgnoreAds = PlayerPrefs.GetInt("isIgnoreAds", 0) == 1;
		isTutorialCompleted = PlayerPrefs.GetInt("isTutorialCompleted", 0) == 1;
		adLastTime = PlayerPrefs.GetString("adLastTime", "0");
		experiencePoints = PlayerPrefs.GetInt("experiencePoints", 0);
	}//	END Load.

	/// <summary>
	/// Writes every field Load reads, under the same keys; renaming a key here leaves the value
	/// saved under the old key unread.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.SetInt("isSoundEnabled", isSoundEnabled ? 1 : 0);
		PlayerPrefs.SetInt("currentMissionNo", currentMissionNo);
		PlayerPrefs.SetInt("totalCash", totalCash);
		PlayerPrefs.SetInt("totalSkulls", totalSkulls);
		PlayerPrefs.SetInt("userEnergy", userEnergy);
		PlayerPrefs.SetFloat("timeToRefill", timeToRefill);
		PlayerPrefs.SetString("unlockedWeapons", string.Join(",", unlockedWeapons));
		PlayerPrefs.SetInt("unlockedWeaponsCount", unlockedWeaponsCount);
		PlayerPrefs.SetInt("currentShieldType", currentShieldType);
		PlayerPrefs.SetInt("totalGernades", totalGernades);
		PlayerPrefs.SetInt("totalHealthKits", totalHealthKits);
		PlayerPrefs.SetInt("timeFreezers", timeFreezers);
		PlayerPrefs.SetInt("isCoinsPurchsed", isCoinsPurchsed ? 1 : 0);
		PlayerPrefs.SetInt("isIgnoreAds", isIgnoreAds ? 1 : 0);
		PlayerPrefs.SetInt("isTutorialCompleted", isTutorialCompleted ? 1 : 0);
		PlayerPrefs.SetString("adLastTime", adLastTime);
		PlayerPrefs.SetInt("experiencePoints", experiencePoints);
		// Writes to disk now rather than on quit, so a crash after this keeps the new values.
		PlayerPrefs.Save();
	}//	END Save.

}//	END UserPrefs.
