using UnityEngine;

/// <summary>
/// The level's settings: its camera, the scene that follows it and its hint.
/// </summary>
public class MapMakerNew : MonoBehaviour
{
	public static MapMakerNew MapMakerRef;

	public GameObject MainCameraObj;
	public int NextSceneIDToLoad;
	public int HintNumber;

	void Awake()
	{
		MapMakerRef = this;
	}

	void Start()
	{
		SaveManager.SaveManagerRef.CurrentHintNumber = HintNumber;
	}

	public void CheckNextLevelUnlocked()
	{
		// Only finishing the newest unlocked level unlocks the next one, and the menu then plays its
		// unlock sequence.
		if (SaveManager.SaveManagerRef.GetLastPlayedLevel() == SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked())
		{
			SaveManager.SaveManagerRef.SetNumberOfLevelUnlocked(SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked() + 1);
			SaveManager.SaveManagerRef.IsNewLevelUnlockMenuSeq = true;
		}
	}
}
