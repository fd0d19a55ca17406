/*
 * Keeps progress, purchases and settings for the other scripts, reached through SaveManagerRef.
 * Most values are PlayerPrefs keys read and written on every access, so there is no separate load
 * or save step. Only the two level arrays are loaded once in Awake and written back through their
 * setters.
 */
using System;
using UnityEngine;

/// <summary>
/// Kept across scenes. Saved values go through PlayerPrefs; the fields last for this run only.
/// </summary>
public class SaveManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. The host wakes every new behaviour before any Start, so Start methods such as
	/// MapMakerNew's can use it.
	/// </summary>
	public static SaveManager SaveManagerRef;

	//This run only
	public int CurrentHintNumber;
	/// <summary>
	/// Starts as twenty zeros, indexed by hint number 0 to 19.
	/// </summary>
	public int[] CurrentlyVisitedHints = new int[Constants.HintsCount];
	public bool isMainMenuGameTitleShown;
	public bool isGameWithoutEnergy;

	//Saved, one slot for each level scene (12 to 38), empty while not played or finished
	public string[] UniquePlayedLevelsSTR;
	public string[] UniqueFinishedLevelsSTR;

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		SaveManagerRef = this;
		// A fresh save reaches 1 here; when saves are kept across a Boot, the count keeps rising.
		PlayerPrefs.SetInt("TotalSessionPlayed", GetTotalSessionPlayed() + 1);
		// The default of 26 commas splits into 27 empty strings.
		UniquePlayedLevelsSTR = PlayerPrefs.GetString("UniquePlayedLevels", new string(',', 26)).Split(',');
		UniqueFinishedLevelsSTR = PlayerPrefs.GetString("UniqueFinishedLevels", new string(',', 26)).Split(',');
	}

	/// <summary>
	/// Unset keys read as 0, except EnergyCount, which reads 3, and HintNumberEligbleToShow, which
	/// reads -1.
	/// </summary>
	public int PackOnePurchased { get { return PlayerPrefs.GetInt("PackOnePurchased"); } set { PlayerPrefs.SetInt("PackOnePurchased", value); } }
	public int InfinitePackPurchased { get { return PlayerPrefs.GetInt("InfinitePackPurchased"); } set { PlayerPrefs.SetInt("InfinitePackPurchased", value); } }
	public int IsAnyPurchaseHappenedEver { get { return PlayerPrefs.GetInt("IsAnyPurchaseHappenedEver"); } set { PlayerPrefs.SetInt("IsAnyPurchaseHappenedEver", value); } }
	public int ENERGY_FREE_LIMITEDOFFER_CLIAMED { get { return PlayerPrefs.GetInt("ENERGY_FREE_LIMITEDOFFER_CLIAMED"); } set { PlayerPrefs.SetInt("ENERGY_FREE_LIMITEDOFFER_CLIAMED", value); } }
	public int EnergyCount { get { return PlayerPrefs.GetInt("EnergyCount", 3); } set { PlayerPrefs.SetInt("EnergyCount", value); } }
	public int CurrentLevelImpressionsCount { get { return PlayerPrefs.GetInt("CurrentLevelImpressionsCount"); } set { PlayerPrefs.SetInt("CurrentLevelImpressionsCount", value); } }
	public int HintNumberEligbleToShow { get { return PlayerPrefs.GetInt("HintNumberEligbleToShow", -1); } set { PlayerPrefs.SetInt("HintNumberEligbleToShow", value); } }
	public int isPlayerLieDown { get { return PlayerPrefs.GetInt("isPlayerLieDown"); } set { PlayerPrefs.SetInt("isPlayerLieDown", value); } }
	public bool IsNewLevelUnlockMenuSeq { get { return PlayerPrefs.GetInt("IsNewLevelUnlockMenuSeq") == 1; } set { PlayerPrefs.SetInt("IsNewLevelUnlockMenuSeq", value ? 1 : 0); } }

	/// <summary>
	/// Both values default to 1, so on a fresh save, finishing level 1 counts as finishing the
	/// newest unlocked level and unlocks level 2.
	/// </summary>
	public int GetNumberOfLevelUnlocked() { return PlayerPrefs.GetInt("NumberOfLevelUnlocked", 1); }
	public void SetNumberOfLevelUnlocked(int Level_) { PlayerPrefs.SetInt("NumberOfLevelUnlocked", Level_); }
	public int GetLastPlayedLevel() { return PlayerPrefs.GetInt("LastPlayedLevel", 1); }
	public void SetLastPlayedLevel(int Level_) { PlayerPrefs.SetInt("LastPlayedLevel", Level_); }
	public void SetLastPlayedEpisodeSceneID(int SceneID_) { PlayerPrefs.SetInt("LastPlayedEpisodeSceneID", SceneID_); }
	/// <summary>
	/// Reads 0 until the menu sets it.
	/// </summary>
	public int GetMainMenuSelectedSceneID() { return PlayerPrefs.GetInt("MainMenuSelectedSceneID"); }
	public void SetMainMenuSelectedSceneID(int SceneID_) { PlayerPrefs.SetInt("MainMenuSelectedSceneID", SceneID_); }
	public int GetRateUS() { return PlayerPrefs.GetInt("RateUS"); }
	public void SetRateUS(int Status_) { PlayerPrefs.SetInt("RateUS", Status_); }

	// The menu's intro is the first-time flow: both getters read the one saved status.
	public int GetMainMenuIntialSceneStatus() { return PlayerPrefs.GetInt("MainMenuIntialSceneStatus"); }
	public void SetMainMenuIntialSceneStatus(int Status_) { PlayerPrefs.SetInt("MainMenuIntialSceneStatus", Status_); }
	public int GetFTUEStatus() { return GetMainMenuIntialSceneStatus(); }

	public int GetTotalSessionPlayed() { return PlayerPrefs.GetInt("TotalSessionPlayed"); }
	public string GetLanguage() { return "English"; }
	/// <summary>
	/// The cast avoids integer division, which would give 0. A 1080 by 1920 screen gives 0.5625,
	/// rounded to 0.56.
	/// </summary>
	public double GetAspectRatio() { return Math.Round((double)Screen.width / Screen.height, 2); }

	public void RefillEnergyBar(int Energy_)
	{
		// Sets the count rather than adding to it: with 1 left, a refill of 3 leaves 3.
		EnergyCount = Energy_;
	}

	public void SetUniquePlayedLevelArray(string[] Levels_)
	{
		// The field arrays are read only in Awake; these setters save the given array and leave
		// the fields unchanged.
		PlayerPrefs.SetString("UniquePlayedLevels", string.Join(",", Levels_));
	}

	public void SetUniqueFinshedLevelArray(string[] Levels_)
	{
		PlayerPrefs.SetString("UniqueFinishedLevels", string.Join(",", Levels_));
	}
}
