/*
 * Decides when to offer a level hint and shows it, reacting to HINTSHOW and HINTDISABLE events
 * raised through EventManager. A hint is offered once the save data's level impression count
 * reaches that hint's minimum from the table built in Start. A minimum of zero reveals the text at
 * once; otherwise a rewarded video must be loaded and watched first, after which VideoWatched
 * records the hint as eligible. Revealing the text marks the hint visited for this session and
 * resets the impression count. Opening the popup blocks player input until ClosePopup, HintDisable
 * or Escape releases it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintManager : MonoBehaviour {

	private string EventNameToHintAvailText="HINTSHOW";
	private string EventNameToHintDisableText="HINTDISABLE";
	public static HintManager HintRef;
	private int HintNumber;
	public GameObject  HintButtonObj;
	public GameObject HintPopupObj;
	private UnityEngine.Events.UnityAction TempListenerHintAvailable;
	private UnityEngine.Events.UnityAction TempListenerHintDisable;
	public Text HintDescText;
	public GameObject WatchVideoButton;
	/// <summary>
	/// Indexed by hint number; SetHintMinimumCount fills entries 0 to 19 with the impression count
	/// each hint needs before it is offered.
	/// </summary>
	private int[] HintMinDisplayCount = new int[Constants.HintsCount];
	string WATCHVIDEO_STRING="Please watch video and get the hint right away.";
	private string GetHintText(){
		if (HintNumber <= 0) {
			return string.Empty;
		}
		// For example, hint 6 looks up the key "HelpText6" in the saved language.
		string HintText_ = "HelpText" + HintNumber;
		return LocalizationService.LocalizationRef.GetTextByKeyWithLocalize (HintText_, SaveManager.SaveManagerRef.GetLanguage ());
	}
	public int GetMinimumVistEachLevel(){
		return HintMinDisplayCount [HintNumber];
	}
	void Awake () {
		HintRef = this;
		// The delegates are created once and kept, so OnDisable removes the very instances
		// OnEnable registered.
		TempListenerHintAvailable = new UnityEngine.Events.UnityAction (HintAvailable);
		TempListenerHintDisable = new UnityEngine.Events.UnityAction (HintDisable);
	}
	// Use this for initialization
	void Start () {
		SetHintMinimumCount ();
		LocalizationService.LocalizationRef.Localization = SaveManager.SaveManagerRef.GetLanguage ();
		// A hint already unlocked by video in saved data is restored as the current hint, so
		// HINTSHOW can show it without another video.
		if (SaveManager.SaveManagerRef.HintNumberEligbleToShow >= 0) {
			HintNumber = SaveManager.SaveManagerRef.HintNumberEligbleToShow;
		}
		// Visited flags are cleared at every scene start, so each hint can be offered again in a
		// new session.
		for (int IX = 0; IX < Constants.HintsCount; IX++) {
			SaveManager.SaveManagerRef.CurrentlyVisitedHints[IX]=0;
		}
		// The localized video request replaces the built-in English default before it is first
		// shown.
		WATCHVIDEO_STRING=LocalizationService.LocalizationRef.GetTextByKeyWithLocalize ("HELPVIDEOREQUEST", SaveManager.SaveManagerRef.GetLanguage ());
		HintDescText.text = WATCHVIDEO_STRING;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("escape")) {
			if (HintButtonObj.activeSelf) {
				ClosePopup ();
			}
		}
	}

	void OnTriggerEnter(Collider ColObj){
	}
	void OnEnable(){
		EventManager.StartListening (EventNameToHintAvailText, TempListenerHintAvailable);
		EventManager.StartListening (EventNameToHintDisableText, TempListenerHintDisable);
	}
	void OnDisable(){
		EventManager.StopListening (EventNameToHintAvailText, TempListenerHintAvailable);
		EventManager.StopListening (EventNameToHintDisableText, TempListenerHintDisable);

	}
	public void HintAvailable(){
		Debug.Log ("Save Manager Hint Number : " + SaveManager.SaveManagerRef.CurrentHintNumber);
			// Only a new, positive hint number goes through the unlock checks. HintNumber is
			// updated first, so a repeat event for the same hint goes to the else-if branch below.
			if (SaveManager.SaveManagerRef.CurrentHintNumber != HintNumber && SaveManager.SaveManagerRef.CurrentHintNumber > 0) {
			HintNumber = SaveManager.SaveManagerRef.CurrentHintNumber;
			Debug.Log ("Hint Available CurrentLevelImpressionsCount" + SaveManager.SaveManagerRef.CurrentLevelImpressionsCount);
			Debug.Log ("Minimum Visit Level: "+GetMinimumVistEachLevel());
			// Example: hint 6 has minimum 2, so it is offered only once
			// CurrentLevelImpressionsCount is at least 2.
			if (SaveManager.SaveManagerRef.CurrentLevelImpressionsCount >= GetMinimumVistEachLevel ()) {
				int hintNumber=SaveManager.SaveManagerRef.CurrentHintNumber;
					Debug.Log ("Is Already VIsited?: "+SaveManager.SaveManagerRef.CurrentlyVisitedHints [hintNumber]);
				// A hint whose text was already revealed or dismissed this session is not offered
				// again.
				if (SaveManager.SaveManagerRef.CurrentlyVisitedHints [hintNumber] < 1) {
					Debug.Log ("Hint Number:" + HintNumber);
					Debug.Log ("Final Minimum Visit Level: "+GetMinimumVistEachLevel());
					if (GetMinimumVistEachLevel() == 0) {
						Debug.Log ("GetMinimumVistEachLevel : 0 Hence show directly ");
						HintButtonObj.SetActive (true);
						UpdateHintText ();
					} else {
						// With no rewarded ad loaded, the button stays hidden for hints that need
						// a video.
						if (Advertisment.AdvertismentManagerRef.isRewardedAdLoaded ()) {
				//			Update Help text with Help Button.
							Debug.Log("Activate Hint button with Ads");
							HintButtonObj.SetActive (true);
							HintDescText.text=WATCHVIDEO_STRING;
							HintDescText.color=Color.black;
							WatchVideoButton.SetActive(true);
						}
					}
				}
			}
			} else if (SaveManager.SaveManagerRef.HintNumberEligbleToShow == HintNumber) {
			Debug.Log ("Both Are same ..show hint directly ");
			HintButtonObj.SetActive (true);
			UpdateHintText ();
		}
	}
	public void HintDisable(){
		Debug.Log ("Hint Disable");
		HintButtonObj.SetActive (false);
		// Zero and out-of-range numbers are never marked, keeping the CurrentlyVisitedHints index
		// in range.
		if (HintNumber > 0 && HintNumber < Constants.HintsCount) {
			Debug.Log ("Set Hint as visited : " + HintNumber);
			SaveManager.SaveManagerRef.CurrentlyVisitedHints [HintNumber] = 1;
		}
		ClosePopup ();
	}
	public void ClosePopup(){
		GameManager.ManagerRef.isPlayerInputRestricted = false;
		HintPopupObj.SetActive (false);
	}
	public void ShowPopup(){
		GameManager.ManagerRef.isPlayerInputRestricted = true;
		HintPopupObj.SetActive (true);
		if (GameAnalyticsScript.FlurryAgent != null) {
			GameAnalyticsScript.FlurryAgent.service.LogEvent ("HintButtonClicked");
		}
	}
//	This will be called on Canvas Button "Get Hint With Video"
	public void WatchVideoClicked(){
		// Only requests the ad; revealing the text is left to VideoWatched.
		if (Advertisment.AdvertismentManagerRef != null) {
			Advertisment.AdvertismentManagerRef.ShowRewardedAds();
		}
	}
	public void VideoWatched(){
		if (GameAnalyticsScript.FlurryAgent != null) {
			GameAnalyticsScript.FlurryAgent.service.LogEvent ("HintVideoWatched_" + HintNumber);
		}
		// Persisting the number lets Start and the else-if branch of HintAvailable show this hint
		// again without another video.
		SaveManager.SaveManagerRef.HintNumberEligbleToShow = HintNumber;
		UpdateHintText ();
	}

	public void UpdateHintText(){
		if (HintNumber > 0 && HintNumber < Constants.HintsCount) {
			HintDescText.text = GetHintText ();
			HintDescText.color=Color.blue;
			WatchVideoButton.SetActive(false);
			SaveManager.SaveManagerRef.CurrentlyVisitedHints [HintNumber] = 1;
			Debug.Log ("UpdateHintText CurrentLevelImpressionsCount " + SaveManager.SaveManagerRef.CurrentLevelImpressionsCount);
			// Resetting the count means later hints with a nonzero minimum need fresh impressions
			// before they are offered.
			SaveManager.SaveManagerRef.CurrentLevelImpressionsCount =0;
			if (GameAnalyticsScript.FlurryAgent != null) {
				GameAnalyticsScript.FlurryAgent.service.LogEvent ("HINT_" + HintNumber + "_VIEWED");
			}
		}
	}
	/// <summary>
	/// Values are fixed per hint: zero means free, and higher numbers need that many level
	/// impressions first.
	/// </summary>
	void SetHintMinimumCount(){
		HintMinDisplayCount [0] = 0;
		HintMinDisplayCount [1] = 0;
		HintMinDisplayCount [2] = 0;
		HintMinDisplayCount [3] = 1;
		HintMinDisplayCount [4] = 0;
		HintMinDisplayCount [5] = 0;
		HintMinDisplayCount [6] = 2;
		HintMinDisplayCount [7] = 1;
		HintMinDisplayCount [8] = 1;
		HintMinDisplayCount [9] = 1;
		HintMinDisplayCount [10] = 1;
		HintMinDisplayCount [11] = 2;
		HintMinDisplayCount [12] = 2;
		HintMinDisplayCount [13] = 2;
		HintMinDisplayCount [14] = 2;
		HintMinDisplayCount [15] = 3;
		HintMinDisplayCount [16] = 1;
		HintMinDisplayCount [17] = 3;
		HintMinDisplayCount [18] = 3;
		HintMinDisplayCount [19] = 3;
	}
}
