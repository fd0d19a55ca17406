/*
 * Runs a level's gem pillar and gem pickup sequence. The event named EventNameToListen unravels
 * the pillar once, with sounds, particles and the UnravelKey trigger. ShowGemColletionScene starts
 * a step machine that Update drives by index: step 0 moves and zooms the main camera, starts the
 * pickup and fires GemCollectedTriggerStr; step 1 waits until the pickup coroutine advances index
 * after 1 second; step 2 pans the camera back; step 3 records completion and schedules the next
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GemCollectionManager : MonoBehaviour
{
	int index = 0;

	public static GemCollectionManager GemCollectionRef;

	public float SceneChangeDelay = 5.0f;
	public int OtherSceneIDtoLoad;

	public bool SwitchBackToMainMenu = true;

	Vector3 OriginalCameraPosition;
	float OriginalCameraZoom;

	public Vector3 CamTargetPosition;
	public int CamZoomValue;
	public float CamTravelTime;

	[HideInInspector]
	public bool isGemAvailable;

	public GameObject GemObject;
	public GameObject GemCollectionEffect;

	public ParticleSystem RaysParticle;
	public ParticleSystem GreenGlowParticle;

	bool isShowCutScene = false;
	Animator objAnimator;

	Vector3 TempPos;

	//Events

	UnityEngine.Events.UnityAction TempListener;

	public string EventNameToListen;
	public string GemCollectedTriggerStr;


	bool isUnraveled = false;

	void Awake()
	{
		GemCollectionRef = this;

		TempListener = new UnityEngine.Events.UnityAction(NextActionStory);

	}

	void OnEnable()
	{
		EventManager.StartListening(EventNameToListen, TempListener);
	}

	void OnDisable()
	{
		EventManager.StopListening(EventNameToListen, TempListener);
	}

	public void NextActionStory()
	{
		// The isUnraveled flag makes repeat events harmless, so the pillar unravels at most once
		// per instance.
		if (isUnraveled == false)
		{
			UnravelKeyPillar();
			isUnraveled = true;
		}
	}

	void Start()
	{
		isGemAvailable = false;
		objAnimator = this.GetComponent<Animator>();
	}

	public void SetAsGemAvailable()
	{
		isGemAvailable = true;
	}

	public void UnravelKeyPillar()
	{
		GetComponent<PlayAudio>().PlaySound(AudioClipCollection.ClipName.GateOpenClose);

		StartCoroutine(UnravelSoundDelay(3.0f));

		RaysParticle.Play();

		objAnimator.SetTrigger("UnravelKey");

	}

	void Update()
	{
		if (isShowCutScene == true)
		{
			ShowGemCollection();
		}
	}

	public void ShowGemColletionScene()
	{
		isShowCutScene = true;
	}

	void ShowGemCollection()
	{
		switch (index)
		{
			case 0:
				OriginalCameraPosition = MapMakerNew.MapMakerRef.MainCameraObj.transform.position;
				OriginalCameraZoom = MapMakerNew.MapMakerRef.MainCameraObj.GetComponent<Camera>().orthographicSize;

				MapMakerNew.MapMakerRef.MainCameraObj.transform.position = CamTargetPosition;
				MapMakerNew.MapMakerRef.MainCameraObj.GetComponent<Camera>().orthographicSize = CamZoomValue;

				isGemAvailable = false;
				PlayerGemCollection();

				EventManager.TriggerEvent(GemCollectedTriggerStr);

				++index;
				break;

			case 1:
				break;

			case 2:
				// Runs once because index then moves on; the 4.0 second pan back uses the camera
				// position and zoom saved in step 0.
				PanZoomCamera.PanZoomCameraRef.ZoomPanCamera(OriginalCameraPosition, OriginalCameraZoom, 4.0f, false);
				++index;
				break;

			case 3:
				isShowCutScene = false;
				// Index moves to 4, which matches no case, and isShowCutScene is already false, so
				// the sequence ends here.
				ChangeScene();	
				++index;
				break;
		}

	}

	public void PlayerGemCollection()
	{
		StartCoroutine(GemCollectionDelay(1.0f));
	}

	IEnumerator GemCollectionDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		// The achievement index is the number of unlocked levels minus 1; for example, 3 unlocked
		// levels report AchievementID index 2, and SetAchievement ignores any index outside 0 to
		// 9.
		GPGSmanager.GPGSRef.SetAchievement(SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked() - 1);

		GemCollectionEffect.SetActive(true);
		RaysParticle.Stop();
		GreenGlowParticle.Stop();

		GemObject.GetComponent<MeshRenderer>().enabled = false;
		GetComponent<PlayAudio>().PlaySound(AudioClipCollection.ClipName.GemCollection);

		++index;
	}

	void ChangeScene()
	{
		if (GameAnalyticsScript.FlurryAgent != null)
		{
			GameAnalyticsScript.FlurryAgent.service.LogEvent(SceneManager.GetActiveScene().name + "_COMPLETED");
		}
		// Completion is logged, the level is marked finished and the scene ID is backed up before
		// the unlock check; after SceneChangeDelay seconds, either the menu or OtherSceneIDtoLoad
		// loads.
		GameManager.ManagerRef.SetFlurryEventFinishedUniqueLevel();

		GameManager.ManagerRef.BackupPreviousSceneID();

		MapMakerNew.MapMakerRef.CheckNextLevelUnlocked();

		if (SwitchBackToMainMenu == true)
		{
			StartCoroutine(MainMenuDelay(SceneChangeDelay));
		}
		else
		{
			StartCoroutine(NextSceneDelay(SceneChangeDelay));
		}
	}

	IEnumerator MainMenuDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		GameManager.ManagerRef.BackToMenu();
	}

	IEnumerator NextSceneDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		LevelSelectionManager.LevelSelectionRef.SetLevel(OtherSceneIDtoLoad);
	}

	IEnumerator UnravelSoundDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		// The second sound and the green glow come 3 seconds after the gate sound started in
		// UnravelKeyPillar.
		GetComponent<PlayAudio>().PlaySound(AudioClipCollection.ClipName.WhenKeyPillariscomingout);

		GreenGlowParticle.Play();
	}
}
