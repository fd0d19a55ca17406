/*
 * Holds game-wide state in static fields and per-scene flags, and records level progress through
 * SaveManager. FloorMovementGroupID and RotationGroupID start at -1, meaning no group is claimed,
 * and other scripts read and write them directly. On Start, the scene name goes into the saved
 * played-levels array the first time it is seen. SetFlurryEventFinishedUniqueLevel does the same
 * with the finished-levels array. Both arrays have a fixed size: the name fills the first
 * empty-string slot and an analytics event is logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
	//Public
	public static Vector3 HitPosition;
	public static GameManager ManagerRef;
	public static bool isInsidePortal;
	public static bool isPlayerInDestinationPortal;
	public static GameObject DestWalkObj;
	public static bool isMainMenuPopupOpen;

	public static int RotationGroupID = -1;
	public static int FloorMovementGroupID = -1;
	public static bool isPillarMoving;
	public static bool isFloorRotating;
	public bool isPlayerInputRestricted;
	public bool isPlayerDied;
	public bool isRedWomenSceneActive;
	public static bool isPortalEnd_ActivatePlayerInput = true;

	//Private
	bool isResetInProgress = false;

	void Awake()
	{
		ManagerRef = this;
		Application.targetFrameRate = 60;
	}

	// Use this for initialization
	void Start ()
	{
		if (GameAnalyticsScript.FlurryAgent != null)
		{
			GameAnalyticsScript.FlurryAgent.service.LogEvent(SceneManager.GetActiveScene().name + "_VIEW");
		}

		if (isFreshLevelPlaying() == true)
		{
			AddCurrentLevelAsPlayedLevel();
		}

	}

	public void ResetRotationGroupID()
	{
		// Repeated calls while a reset is pending do nothing; only the first call starts a single
		// 0.5 second timer, after which RotationGroupID returns to -1.
		if (isResetInProgress == false)
		{
			isResetInProgress = true;
			StartCoroutine(Delay(0.5f));
		}
	}

	IEnumerator Delay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		

		isResetInProgress = false;
		RotationGroupID = -1;

	}

	public bool isResetProgressing()
	{
		return isResetInProgress;
	}

	//Called from GameHUD Script
	public void BackToMenu()
	{
		if (isPlayerDied == true)
		{
			SaveManager.SaveManagerRef.isPlayerLieDown = 1;
		}

		LevelSelectionManager.LevelSelectionRef.SetLevel(10);
	}

	public void BackupPreviousSceneID(int SceneID_ = -1)
	{
		// Saves only when the last played level equals the number of levels unlocked; a SceneID_
		// of 0 or more is saved as given, while the default -1 saves MapMakerNew's
		// NextSceneIDToLoad instead.
		if (SaveManager.SaveManagerRef.GetLastPlayedLevel() == SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked())
		{
			if (SceneID_ > -1)
			{
				SaveManager.SaveManagerRef.SetLastPlayedEpisodeSceneID(SceneID_);
			}
			else
			{
				SaveManager.SaveManagerRef.SetLastPlayedEpisodeSceneID(MapMakerNew.MapMakerRef.NextSceneIDToLoad);
			}
		}
	}

	public bool isFreshLevelPlaying()
	{
		string SceneName = SceneManager.GetActiveScene().name;

		string[] Levels = SaveManager.SaveManagerRef.UniquePlayedLevelsSTR;
		for (int i = 0; i < Levels.Length; i++)
		{
			// string.Equals accepts null entries without throwing, and a null or empty slot never
			// matches a real scene name, so only an earlier record of this scene returns false.
			if (string.Equals(Levels[i], SceneName))
			{
				return false;
			}
		}

		return true;
	}

	public void AddCurrentLevelAsPlayedLevel()
	{
		string SceneName = SceneManager.GetActiveScene().name;

		string[] Levels = SaveManager.SaveManagerRef.UniquePlayedLevelsSTR;
		for (int i = 0; i < Levels.Length; i++)
		{
			// Null slots are skipped and only empty strings are filled, so the array never grows;
			// when no empty slot is left, the scene is not recorded and no event is logged.
			if (Levels[i] != null)
			{
				if (string.Equals(Levels[i], string.Empty))
				{
					if (GameAnalyticsScript.FlurryAgent != null)
					{
						GameAnalyticsScript.FlurryAgent.service.LogEvent(SceneName + "_UNIQUE_REACHED");
					}

					Levels[i] = SceneName;
					SaveManager.SaveManagerRef.SetUniquePlayedLevelArray(Levels);

					break;
				}
			}
		}
	}


	public void SetFlurryEventFinishedUniqueLevel()
	{
		if(isFreshLevelFinished() == true)
		{
			AddCurrentLevelAsFinishedLevel();

			// A newly finished level also resets CurrentLevelImpressionsCount to 0.
			SaveManager.SaveManagerRef.CurrentLevelImpressionsCount = 0;

			Debug.Log("Morgan **Fresh LEVEL: CurrentLevelImpressionsCount : ResET");
		}
	}

	public bool isFreshLevelFinished()
	{
		string SceneName = SceneManager.GetActiveScene().name;

		string[] Levels = SaveManager.SaveManagerRef.UniqueFinishedLevelsSTR;
		for (int i = 0; i < Levels.Length; i++)
		{
			if (string.Equals(Levels[i], SceneName))
			{
				return false;
			}
		}

		return true;
	}

	public void AddCurrentLevelAsFinishedLevel()
	{
		string SceneName = SceneManager.GetActiveScene().name;

		string[] Levels = SaveManager.SaveManagerRef.UniqueFinishedLevelsSTR;
		for (int i = 0; i < Levels.Length; i++)
		{
			if (Levels[i] != null)
			{
				if (string.Equals(Levels[i], string.Empty))
				{
					if (GameAnalyticsScript.FlurryAgent != null)
					{
						GameAnalyticsScript.FlurryAgent.service.LogEvent(SceneName + "_UNIQUE_FINISHED");
					}

					Levels[i] = SceneName;
					SaveManager.SaveManagerRef.SetUniqueFinshedLevelArray(Levels);
					break;
				}
			}
		}
	}

}
