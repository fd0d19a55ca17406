/*
 * Sets up Google Play Games, keeps this object across scene loads and tries a silent sign-in at
 * Start. Sign-in results show or hide the HUD's Google Play button, but only when the active scene
 * has build index 10. Achievements are unlocked by an index into AchievementID, and only for a
 * signed-in user.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGSmanager : MonoBehaviour
{
	public static GPGSmanager GPGSRef;

	string[] AchievementID = new string[]
	{
		"ACHIEVEMENT_ID_LEVEL_01",
		"ACHIEVEMENT_ID_LEVEL_02",
		"ACHIEVEMENT_ID_LEVEL_03",
		"ACHIEVEMENT_ID_LEVEL_04",
		"ACHIEVEMENT_ID_LEVEL_05",
		"ACHIEVEMENT_ID_LEVEL_06",
		"ACHIEVEMENT_ID_LEVEL_07",
		"ACHIEVEMENT_ID_LEVEL_08",
		"ACHIEVEMENT_ID_LEVEL_09",
		"ACHIEVEMENT_ID_LEVEL_10"
	};

	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad(this.gameObject);
		GPGSRef = this;
	}

	// Use this for initialization
	void Start ()
	{
		PlayGamesClientConfiguration Config = new PlayGamesClientConfiguration.Builder().Build();
		PlayGamesPlatform.DebugLogEnabled = true;

		PlayGamesPlatform.InitializeInstance(Config);
		PlayGamesPlatform.Activate();

		// The true argument asks for a silent sign-in, so no sign-in UI appears here; a failure
		// leaves the button showing in scene 10.
		PlayGamesPlatform.Instance.Authenticate(SignInCallback, true);
	}
	
	public void SignInCallback(bool success)
	{
		if (success)
		{
			if (SceneManager.GetActiveScene().buildIndex == 10)
			{
				GameHUD.GameHudRef.GooglePlayButtonUI.SetActive(false);
			}
		}
		else
		{
			if (SceneManager.GetActiveScene().buildIndex == 10)
			{
				GameHUD.GameHudRef.GooglePlayButtonUI.SetActive(true);
			}
		}
	}

	//Called from GameHUD Script
	public void LoginGPGS()
	{
		GameAnalyticsScript.FlurryAgent.service.LogEvent("GPGS_LOGINCLICKED");

		Login();
	}

	void Login()
	{
		// If the user is already signed in, the login button press does nothing further.
		if (PlayGamesPlatform.Instance.localUser.authenticated == true)
		{
			return;
		}

		PlayGamesPlatform.Instance.Authenticate((bool success) =>
		{
			if (success)
			{
				if (SceneManager.GetActiveScene().buildIndex == 10)
				{
					GameHUD.GameHudRef.GooglePlayButtonUI.SetActive(false);
				}
			}
		});
	}

	public void SetAchievement(int AchievementIndex_)
	{
		if (PlayGamesPlatform.Instance.localUser.authenticated == true)
		{
			// Indices out of range are ignored: index -1 or 10 reports nothing, while index 0
			// reports the first ID at 100 percent.
			if (AchievementIndex_ >= 0 && AchievementIndex_ < AchievementID.Length)
			{
				Social.ReportProgress(AchievementID[AchievementIndex_], 100.0f, (bool success) =>
				{
					return;
				});
			}
		}
	}
}
