/*
 * Runs the level-select menu. Start reads progress from SaveManager, may show the game title once
 * and an interstitial ad, and places the menu player at the last played level once the intro scene
 * is done. While a new-level unlock is pending, Update steps a five-state sequence each frame:
 * unlock effects, a wait, moving the camera and player to the new pillar, another wait, then the
 * optional rate-us popup. Otherwise a left click raycasts into the scene, and hitting an unlocked
 * "PlayButton" pillar either opens an energy popup or records the level and hands off to
 * LevelSelectionManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    int NumberOfLevelUnlocked = 1;
    int LastPlayedLevel = 1;
    // Singleton instance.
    public static MainMenuController MainMenuRef = null;
    /// <summary>
    /// Holding one delegate instance lets OnDisable pass StopListening the same listener that
    /// OnEnable registered.
    /// </summary>
    UnityEngine.Events.UnityAction TempListener;

    public string InitalSceneOverEventName;
    public GameObject InitalPillarTriggerFTUE;
	
	
	public GameObject GameTitleTextObj;
    public GameObject RateUsPopUpObj;
    public static bool isNewLevelUnlocked = false;
    public GameObject[] PillarObjects;
    /// <summary>
    /// Added to a pillar's level number to form the scene ID saved on selection; with the value 11
    /// set in Start, level 3 becomes scene ID 14.
    /// </summary>
    int ActualLevelStartOffset;

    /// <summary>
    /// Step index for PlayNewLevelUnlockedSequence, running from 0 to 4; the last case does not
    /// advance it, so it stays at 4.
    /// </summary>
    int state = 0;
    float ElapsedTime = 0.0f;

    /// <summary>
    /// Seconds spent in state 1 (tile and shake effects) and state 3 (camera travel) before the
    /// sequence moves on.
    /// </summary>
    float duration_Tilemove = 5.2f;
    float duration_CameraMove = 2.0f;
    void Awake()
    {
        MainMenuRef = this;
        // Built in Awake because Unity calls Awake before OnEnable, which subscribes this
        // listener.
        TempListener = new UnityEngine.Events.UnityAction(DisableInitialCutScene);
    }

    //Event Subscribe if this object is enable
    void OnEnable()
    {
        EventManager.StartListening(InitalSceneOverEventName, TempListener);
    }
    //Event UnSubscribe if this object is disable
    void OnDisable()
    {
        EventManager.StopListening(InitalSceneOverEventName, TempListener);
    }
    public void DisableInitialCutScene()
    {
        // Status 1 is what Update needs before it accepts pillar taps, and any non-zero value
        // makes a later Start place the player and hide the intro trigger.
        SaveManager.SaveManagerRef.SetMainMenuIntialSceneStatus(1);
    }
    void Start()
    {
        RateUsPopUpObj.SetActive(false);
        NumberOfLevelUnlocked = SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked();
        LastPlayedLevel = SaveManager.SaveManagerRef.GetLastPlayedLevel();
        // While this flag is true, Update runs the unlock sequence every frame and ignores taps.
        isNewLevelUnlocked = SaveManager.SaveManagerRef.IsNewLevelUnlockMenuSeq;

        // Setting the SaveManager flag before showing the title means later Start calls skip it.
        if (SaveManager.SaveManagerRef.GetFTUEStatus() == 1 && SaveManager.SaveManagerRef.GetTotalSessionPlayed() >= 2 && SaveManager.SaveManagerRef.isMainMenuGameTitleShown == false)
        {
            SaveManager.SaveManagerRef.isMainMenuGameTitleShown = true;
            GameTitleTextObj.SetActive(true);
        }

        // The interstitial needs the first-time tutorial finished, at least one level unlocked and
        // no purchase ever recorded.
        if (SaveManager.SaveManagerRef.GetFTUEStatus() == 1 && SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked() >= 1 && SaveManager.SaveManagerRef.IsAnyPurchaseHappenedEver == 0)
        {
            Advertisment.AdvertismentManagerRef.ShowInterstitialAd();
        }
        if (SaveManager.SaveManagerRef.GetMainMenuIntialSceneStatus() != 0)
        {
            MenuPlayerController.MenuPlayerRef.SetPlayerPosition(LastPlayedLevel);
            InitalPillarTriggerFTUE.SetActive(false);
        }
        ActualLevelStartOffset = 11;
    }
    /// <summary>
    /// Play is blocked only when there is no infinite pack, energy mode is on and EnergyCount is 0
    /// or below.
    /// </summary>
    private bool isEnergyRestrictionApplicable()
    {
        if (SaveManager.SaveManagerRef.InfinitePackPurchased == 1)
        {
            return false;
        }
        if (SaveManager.SaveManagerRef.isGameWithoutEnergy)
        {
            return false;
        }
        if (SaveManager.SaveManagerRef.EnergyCount > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true at most once, and only while two or fewer levels are unlocked. It sets the
    /// claim counter to 1 whether or not the popup can be shown, so every later call returns false.
    /// </summary>
    private bool isEnergyFreeOfferApplicable()
    {
        if (SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked() <= 2)
        {
            if (SaveManager.SaveManagerRef.ENERGY_FREE_LIMITEDOFFER_CLIAMED < 1)
            {
                SaveManager.SaveManagerRef.ENERGY_FREE_LIMITEDOFFER_CLIAMED = 1;
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isNewLevelUnlocked)
        {
        PlayNewLevelUnlockedSequence(LastPlayedLevel);
        }

        // Escape closes the rate-us popup, but only while it is visible.
        if (Input.GetKeyDown(KeyCode.Escape) && RateUsPopUpObj.activeSelf)
        {   
            RateUsPopupClosed();
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Taps are ignored during the unlock sequence, before the intro is marked done, and
            // while a menu popup is open.
            if (isNewLevelUnlocked == false && SaveManager.SaveManagerRef.GetMainMenuIntialSceneStatus() == 1 && GameManager.isMainMenuPopupOpen == false)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    GameObject Obj = hit.transform.gameObject;
                    if (Obj.tag == "PlayButton")
                    {
                        // A pillar whose level is above the unlocked count does nothing.
                        if (Obj.GetComponent<LevelNumber>().levelnumber <= NumberOfLevelUnlocked)
                        {
                        if(isEnergyRestrictionApplicable())
                        {
							Debug.Log("isEnergyRestrictionApplicable: Ture");
                            if (isEnergyFreeOfferApplicable())
                            {
                                  if (EnergyIAP.EnergyIAPref != null)
                                  {     
                                  EnergyIAP.EnergyIAPref.ShowEnergyFreePopup();  
                                       // The free offer shows its popup and refills the bar with 3
                                       // energy.
                                       SaveManager.SaveManagerRef.RefillEnergyBar(3);
                                  }
                            }
                            else
                            {
                                if (EnergyIAP.EnergyIAPref != null)
                                {
                                    
                                    EnergyIAP.EnergyIAPref.ShowPopup();
                                }
                            }
                            // Returning here stops a blocked tap from selecting the level.
                            return;
                        } 
                            SaveManager.SaveManagerRef.CurrentLevelImpressionsCount++;
                            Debug.Log("Start CALLED DEV impression Count:" + SaveManager.SaveManagerRef.CurrentLevelImpressionsCount);
							Debug.Log("isEnergyRestrictionApplicable: false");
                            
                            // Saves the tapped level as last played, then moves the menu player to
                            // it and stores its scene ID (level plus the offset).
                            SaveManager.SaveManagerRef.SetLastPlayedLevel(Obj.GetComponent<LevelNumber>().levelnumber);
                            MenuPlayerController.MenuPlayerRef.MovePlayerToSelectedLevel(Obj.GetComponent<LevelNumber>().levelnumber);
                            SaveManager.SaveManagerRef.SetMainMenuSelectedSceneID(Obj.GetComponent<LevelNumber>().levelnumber + ActualLevelStartOffset);

                            GetComponent<PlayAudio>().PlaySound(AudioClipCollection.ClipName.MenuPillarTap);
                            SaveManager.SaveManagerRef.isPlayerLieDown = 0;
                            MainMenu_MoveCharacter.isMenuPlayerInputRestricted = false;
                            LevelSelectionManager.LevelSelectionRef.SetLevel(11);
                        }

                    }
                }
            }
        }

    }

    /// <summary>
    /// UnlockLevel_ is 1-based, so level 1 uses PillarObjects[0]. Each call runs one state, and the
    /// waiting states stay put until their timer runs out.
    /// </summary>
    public void PlayNewLevelUnlockedSequence(int UnlockLevel_)
    {
        switch (state)
        {
            case 0:
                NumberOfLevelUnlocked = SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked();

                PillarObjects[UnlockLevel_ - 1].GetComponent<PillarManager>().EnableGem(true);
                PillarObjects[UnlockLevel_ - 1].GetComponent<PillarManager>().UnlockTiles();
                // The unlock effect plays only while eight or fewer levels are unlocked.
                if (NumberOfLevelUnlocked <= 8)
                {
                    PillarObjects[NumberOfLevelUnlocked - 1].GetComponent<PillarManager>().PillarUnlockEffect.SetActive(true);
                }
                ObjectShakeController.ObjectShakeRef.StartObjectShake();
                state++;
                break;
            case 1:
                // The timer adds up frame deltas; at 60 fps, 5.2 s is about 312 frames.
                ElapsedTime += Time.deltaTime;
                if (ElapsedTime >= duration_Tilemove)
                {
                    state++;
                    ElapsedTime = 0.0f;
                }
                break;
            case 2:
                MainMenuCameraTouch.MMCameraRef.MoveCameraToPillar(NumberOfLevelUnlocked);
                MenuPlayerController.MenuPlayerRef.MovePlayerToSelectedLevel(NumberOfLevelUnlocked);
                state++;
                break;
            case 3:
                ElapsedTime += Time.deltaTime;
                if (ElapsedTime >= duration_CameraMove)
                {
                    state++;
                    ElapsedTime = 0.0f;
                }
                break;
            case 4:
                // Clearing the static flag stops Update from calling this method again.
                isNewLevelUnlocked = false;
                // The rate-us popup needs a stored rating flag of 0 and at least three unlocked
                // levels.
                if (SaveManager.SaveManagerRef.GetRateUS() == 0 && SaveManager.SaveManagerRef.GetNumberOfLevelUnlocked() >= 3)
                {
                    RateUsPopUpObj.SetActive(true);
                }

                SaveManager.SaveManagerRef.IsNewLevelUnlockMenuSeq = false;
                PillarObjects[NumberOfLevelUnlocked - 1].GetComponent<PillarColor>().LerpColorTheme();

                if (NumberOfLevelUnlocked <= 8)
                {
                    GetComponent<PlayAudio>().SetVolume(0.6f);
                    GetComponent<PlayAudio>().PlaySound(AudioClipCollection.ClipName.GemCollection);
                }
                break;
        }
    }

    /// <summary>
    /// Logs an analytics event when that object exists, closes the popup, and stores rating flag 1
    /// so the unlock sequence stops offering it. It then opens the store page.
    /// </summary>
    public void RateUsClicked()
    {
        if (GameAnalyticsScript.FlurryAgent != null)
        {
            GameAnalyticsScript.FlurryAgent.service.LogEvent("RATEUS_CLICKED_POPUP");
        }
        RateUsPopupClosed();
        SaveManager.SaveManagerRef.SetRateUS(1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
    public void RateUsPopupClosed()
    {
        RateUsPopUpObj.SetActive(false);
    }

}
