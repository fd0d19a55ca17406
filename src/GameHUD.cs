/*
 * Drives the in-game HUD buttons and forwards their presses to the manager singletons. Start
 * chooses the buttons from the active scene's build index: scene 10, the one BackToMenu loads,
 * shows the sound and quit buttons, plus Google Play when signed out, while other scenes show only
 * the back button. Pressing Escape while the back button is showing needs a second press within
 * 2.5 seconds to leave the level. Other handlers cover sound, level loading, purchases, rewarded
 * ads and the quit popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameHUD : MonoBehaviour
{
	//Public
	public GameObject BackButton;
	public GameObject NextButton;
	public GameObject SoundButton;
	public GameObject GemButton;
	public GameObject QuitButton;
	public Sprite SoundOnSprite;
	public Sprite SoundOFFSprite;
	public Text QuitMessageTxt;
	public GameObject LevelExitMessage;
	public GameObject GooglePlayButtonUI;
	public GameObject QuitObj;

	//Private
	private bool isWaitingBackButtonSecondPress;

	//In app purchase
	public GameObject BuyFullVersion;

	//Class Reference
	public static GameHUD GameHudRef;

	void Awake()
	{
		GameHudRef = this;
	}

	// Use this for initialization
	void Start ()
	{
		PortForIphoneX();
		LevelExitMessage.SetActive(false);

		if (SceneManager.GetActiveScene().buildIndex == 8)
		{
			BackButton.SetActive(false);
			SoundButton.SetActive(false);
			QuitButton.SetActive(false);
		}

		if (SceneManager.GetActiveScene().buildIndex == 10)
		{
			BackButton.SetActive(false);
			SoundButton.SetActive(true);
			QuitButton.SetActive(true);

			if (Social.localUser.authenticated == true)
			{
				// Disable Google Play 
				GooglePlayButtonUI.SetActive(false);
			}
			else
			{
				GooglePlayButtonUI.SetActive(true);
			}

			// The sound icon is picked 0.1 seconds later from AudioSourceManager's status, where a
			// status of 0 gives the off sprite.
			StartCoroutine(UIStatusSettingsDelay(0.1f));
		}
		else
		{
			BackButton.SetActive(true);

			SoundButton.SetActive(false);
			QuitButton.SetActive(false);
		}
	}

	public void HideHud()
	{
		if (BackButton != null)
		{
			BackButton.SetActive(false);
		}

		if (SoundButton != null)
		{
			SoundButton.SetActive(false);
		}

		if (QuitButton != null)
		{
			QuitButton.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// In scene 10, Escape hides the back button, so the two-press exit below cannot run
			// there in the same frame; it also closes the quit popup whenever the quit button is
			// showing.
			if (SceneManager.GetActiveScene().buildIndex == 10)
			{
				BackButton.SetActive(false);

				if (QuitButton.activeSelf == true)
				{
					HideQuitPopup();
				}
			}
		}

		if (BackButton.activeSelf == true)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// In scene 38, Escape quits the application straight away instead of asking for a
				// second press.
				if (SceneManager.GetActiveScene().buildIndex == 38)
				{
					Application.Quit();
				}
				else
				{
					// The first press shows the exit message and sets the flag; a second press
					// before LevelExitMessageDelay clears the flag after 2.5 seconds returns to
					// scene 10 through BackToMenu.
					if (isWaitingBackButtonSecondPress == false)
					{
						StartCoroutine(LevelExitMessageDelay(2.5f));
						LevelExitMessage.SetActive(true);
						isWaitingBackButtonSecondPress = true;
					}
					else
					{
						GameManager.ManagerRef.BackToMenu();
					}
				}
			}
		}
	}

	IEnumerator UIStatusSettingsDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		if (AudioSourceManager.AudioSourceRef.GetSoundStatus() == 0)
		{
			SoundButton.GetComponent<Image>().sprite = SoundOFFSprite;
		}
		else
		{
			SoundButton.GetComponent<Image>().sprite = SoundOnSprite;
		}
	}

	public void LoadLevelSelection(int Level_)
	{
		// Level 10 goes through BackToMenu rather than straight to SetLevel, so a player who died
		// has the lie-down flag saved first.
		if (Level_ == 10)
		{
			GameManager.ManagerRef.BackToMenu();
		}
		else
		{
			LevelSelectionManager.LevelSelectionRef.SetLevel(Level_);
		}
	}

	public void ToggleSound()
	{
		GameAnalyticsScript.FlurryAgent.service.LogEvent("SOUNDBUTTONCLICKED");

		// A status of 0 means off, so the press switches to 1 with the on sprite; any other value
		// switches to 0 with the off sprite.
		if (AudioSourceManager.AudioSourceRef.GetSoundStatus() == 0)
		{
			SoundButton.GetComponent<Image>().sprite = SoundOnSprite;
			AudioSourceManager.AudioSourceRef.SetSoundStatus(1);
		}
		else
		{
			SoundButton.GetComponent<Image>().sprite = SoundOFFSprite;
			AudioSourceManager.AudioSourceRef.SetSoundStatus(0);
		}
	}

	public void LoadNextLevel()
	{
		// The next scene ID is recorded before it loads, but BackupPreviousSceneID only writes it
		// when the last played level equals the number of levels unlocked.
		GameManager.ManagerRef.BackupPreviousSceneID();

		LevelSelectionManager.LevelSelectionRef.SetLevel(MapMakerNew.MapMakerRef.NextSceneIDToLoad);
	}

	public void GemCollection(int Level_)
	{
		GameManager.ManagerRef.BackupPreviousSceneID();

		// Does the same backup as LoadNextLevel, runs MapMakerNew's unlock check, and then loads
		// the given level.
		MapMakerNew.MapMakerRef.CheckNextLevelUnlocked();
		LevelSelectionManager.LevelSelectionRef.SetLevel(Level_);
	}

	//UI timer delay
	IEnumerator QuitMessageDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		isWaitingBackButtonSecondPress = false;
		QuitMessageTxt.enabled = false;
	}

	IEnumerator LevelExitMessageDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		isWaitingBackButtonSecondPress = false;
		LevelExitMessage.SetActive(false);
	}

	public void PurchasePack()
	{
		Purchaser.purchaserRef.BuyLostValleyPack();
	}

	public void ProductSuccessfullyPurchased()
	{
		Debug.Log("Purchase Done");

		BuyFullVersion.SetActive(false);
		SaveManager.SaveManagerRef.PackOnePurchased = 1;
	}

	public void InfinitePackPurchased()
	{
	}

	void PortForIphoneX()
	{
		// An exact 1125 by 2436 screen, or a saved aspect ratio of exactly 0.46, moves the back
		// and sound buttons down 60 units.
		if ((Screen.width == 1125 && Screen.height == 2436) || SaveManager.SaveManagerRef.GetAspectRatio() == 0.46)
		{
			Vector3 tempPos = BackButton.transform.position;
			tempPos.y = tempPos.y - 60;
			BackButton.transform.position = tempPos;

			tempPos = SoundButton.transform.position;
			tempPos.y = tempPos.y - 60;
			SoundButton.transform.position = tempPos;

		}
	}

	public void LoginGPGS()
	{
		GPGSmanager.GPGSRef.LoginGPGS();
	}

	public void ShowRewardedAd()
	{
		if (Advertisment.AdvertismentManagerRef != null)
		{
			// The rewarded-ad icon is hidden right after the ad is shown, and is checked again 8
			// seconds later.
			Advertisment.AdvertismentManagerRef.ShowRewardedAds();

			if (GameAnalyticsScript.FlurryAgent != null)
			{
				GameAnalyticsScript.FlurryAgent.service.LogEvent("WATCH_VIDEO_PRESSED_OUTSIDE");
			}

			if(EnergyManager.EnergyManagerRef!=null)
			{
				EnergyManager.EnergyManagerRef.EnergyRewardeVideoIcon.SetActive(false);

				StartCoroutine(ShowRewardedVideoIcon(8.0f));
			}
		}
	}

	IEnumerator ShowRewardedVideoIcon(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		// The icon comes back only if either ad source reports a rewarded video ready; otherwise
		// it stays hidden.
		if (Advertisment.AdvertismentManagerRef.isRewardedAdLoaded() == true || UnityAds.UnityAdsRef.isRewardedVideoAvailable() == true)
		{
			EnergyManager.EnergyManagerRef.ShowRewardedVideoIcon();
		}
	}

	// Quit the application
	public void QuitGame()
	{
		Application.Quit();
	}

	public void ShowQuitPopup()
	{
		QuitObj.SetActive(true);
		GameManager.isMainMenuPopupOpen = true;

		// The interstitial ad plays only while IsAnyPurchaseHappenedEver is 0.
		if (SaveManager.SaveManagerRef.IsAnyPurchaseHappenedEver == 0)
		{
			Advertisment.AdvertismentManagerRef.ShowInterstitialAd();
		}

		if (GameAnalyticsScript.FlurryAgent != null)
		{
			GameAnalyticsScript.FlurryAgent.service.LogEvent("QUITBUTTONCLICEKD");
		}

	}

	public void HideQuitPopup()
	{
		QuitObj.SetActive(false);
		GameManager.isMainMenuPopupOpen = false;
	}
}
