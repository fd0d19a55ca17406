/*
 * Exercises the end of a level through the shared test helpers: command strings passed to Run send
 * events, taps, clicks, keys and waits, and Count, Named, Scene and Save then let each test check
 * played sounds, scene objects, the current scene and saved progress. The tests cover the key
 * pillar unravelling, collecting the gem and the scene change that follows, first-visit and
 * first-finish analytics counters, saving the lying-down state after a death, saving the episode
 * scene, and the hint button, text and video flow.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEndTests : GameTest
{
	[Fact]
	public void TheKeyPillarUnravelsOnceOnItsEvent()
	{
		LoadScene(12);
		// The event is sent twice, yet each effect is expected to be counted only once, so a
		// repeated KeyUnravel must not replay the unravel.
		Run("event KeyUnravel", "event KeyUnravel");
		Assert.Equal(1, Count("Sound GateOpenClose"));
		Assert.Equal(1, Count("KeyPillar animator: UnravelKey"));
		Assert.True(Named("KeyPillar.RaysParticle").GetComponent<ParticleSystem>().isPlaying);
		// The coming-out sound is not played at once; it and the green glow are expected only
		// after the three-second wait.
		Assert.Equal(0, Count("Sound WhenKeyPillariscomingout"));
		Run("wait 3");
		Assert.Equal(1, Count("Sound WhenKeyPillariscomingout"));
		Assert.True(Named("KeyPillar.GreenGlowParticle").GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void CollectingTheGemFinishesTheLevelUnlocksTheNextAndReturnsToTheMenu()
	{
		Run("event IntroOver", "tap Pillar1", "wait 0.5");
		bool collected = false;
		// The listener is registered before the click so that a GemCollected event raised by
		// ShowGemColletionScene sets the flag.
		EventManager.StartListening("GemCollected", () => collected = true);
		Transform cam = Named("MainCamera").transform;
		Vector3 start = cam.position;
		Run("click GemCollectionManager ShowGemColletionScene");
		Assert.True(collected);
		// Vectors are compared through Vector3.ToString, which rounds the components, so tiny
		// float differences do not fail the check.
		Assert.Equal(new Vector3(4, -2, -10).ToString(), cam.position.ToString());
		Assert.Equal(4, cam.GetComponent<Camera>().orthographicSize);

		// After 1.1 seconds the collection effect, the hidden gem mesh, the sound and the saved
		// unlock of a second level are all expected together.
		Run("wait 1.1");
		Assert.True(Named("KeyPillar.GemCollectionEffect").activeSelf);
		Assert.False(Named("KeyPillar.GemObject").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, Count("Sound GemCollection"));
		Assert.Equal(2, Save.GetNumberOfLevelUnlocked());
		Assert.True(Save.IsNewLevelUnlockMenuSeq);
		Assert.Equal("Level1", Save.UniqueFinishedLevelsSTR[0]);

		// After 4 more seconds the camera is back at its start but the scene is still 12; the
		// change to scene 10 comes only after one more 1.1-second wait.
		Run("wait 4");
		Assert.Equal(start.ToString(), cam.position.ToString());
		Assert.Equal(12, Scene);
		Run("wait 1.1");
		Assert.Equal(10, Scene);
	}

	[Fact]
	public void WithoutTheMenuSwitchTheGemLeadsToTheNextScene()
	{
		LoadScene(12);
		// With SwitchBackToMainMenu cleared, the same click is expected to end in scene 13 instead
		// of scene 10.
		Named("KeyPillar").GetComponent<GemCollectionManager>().SwitchBackToMainMenu = false;
		Run("click GemCollectionManager ShowGemColletionScene", "wait 7");
		Assert.Equal(13, Scene);
	}

	[Fact]
	public void FirstVisitsAndFirstFinishesAreRecordedOnce()
	{
		// Loading twice counts two views but only one unique reach.
		LoadScene(12);
		LoadScene(12);
		Assert.Equal(1, Count("Level1_UNIQUE_REACHED"));
		Assert.Equal(2, Count("Level1_VIEW"));

		// The first call resets the impression count from 4 to 0; the second leaves the restored 4
		// untouched and adds no second UNIQUE_FINISHED.
		Save.CurrentLevelImpressionsCount = 4;
		GameManager.ManagerRef.SetFlurryEventFinishedUniqueLevel();
		Assert.Equal(0, Save.CurrentLevelImpressionsCount);
		Save.CurrentLevelImpressionsCount = 4;
		GameManager.ManagerRef.SetFlurryEventFinishedUniqueLevel();
		Assert.Equal(4, Save.CurrentLevelImpressionsCount);
		Assert.Equal(1, Count("Level1_UNIQUE_FINISHED"));
	}

	[Fact]
	public void BackToMenuAfterADeathSavesThePlayerLyingDown()
	{
		LoadScene(12);
		GameManager.ManagerRef.isPlayerDied = true;
		Run("click GameManager BackToMenu");
		Assert.Equal(1, Save.isPlayerLieDown);
		Assert.Equal(10, Scene);
	}

	[Fact]
	public void TheEpisodeSceneIsSavedOnlyWhenTheNewestLevelIsPlayed()
	{
		LoadScene(12);
		// Called with no argument, the saved ID becomes 13; the later call with 20, made after
		// raising the unlocked count to 3, leaves 13 in place.
		GameManager.ManagerRef.BackupPreviousSceneID();
		Assert.Equal(13, PlayerPrefs.GetInt("LastPlayedEpisodeSceneID"));

		Save.SetNumberOfLevelUnlocked(3);
		GameManager.ManagerRef.BackupPreviousSceneID(20);
		Assert.Equal(13, PlayerPrefs.GetInt("LastPlayedEpisodeSceneID"));
	}

	/// <summary>
	/// Looked up again on each use, so it reflects the text after the latest event or click.
	/// </summary>
	static Text HintText => Named("Hints.HintDescText").GetComponent<Text>();

	[Fact]
	public void AHintNeedingNoVisitsShowsDirectlyAndTheDisableEventHidesIt()
	{
		LoadScene(12);
		// In scene 12 the hint shows directly as blue "Hint 1"; the disable event hides the button
		// and stores 1 in CurrentlyVisitedHints[1].
		Run("event HINTSHOW");
		Assert.True(Named("Hints.HintButtonObj").activeSelf);
		Assert.Equal("Hint 1", HintText.text);
		Assert.Equal(Color.blue, HintText.color);

		Run("event HINTDISABLE");
		Assert.False(Named("Hints.HintButtonObj").activeSelf);
		Assert.Equal(1, Save.CurrentlyVisitedHints[1]);
	}

	[Fact]
	public void AHintNeedingVisitsAsksForAVideoThatGivesIt()
	{
		// One impression is set before loading scene 14, so the hint there first asks for a video
		// instead of showing its text.
		Save.CurrentLevelImpressionsCount = 1;
		LoadScene(14);
		Run("event HINTSHOW");
		Assert.True(Named("Hints.HintButtonObj").activeSelf);
		Assert.True(Named("Hints.WatchVideoButton").activeSelf);
		Assert.Equal("Please watch video and get the hint right away.", HintText.text);

		// Opening the popup restricts player input; the escape key later closes it and lifts the
		// restriction.
		Run("click HintManager ShowPopup");
		Assert.True(GameManager.ManagerRef.isPlayerInputRestricted);
		Run("click HintManager WatchVideoClicked");
		Assert.Equal("Hint 3", HintText.text);
		Assert.Equal(Color.blue, HintText.color);
		Assert.False(Named("Hints.WatchVideoButton").activeSelf);
		Assert.Equal(3, Save.HintNumberEligbleToShow);

		Run("key escape");
		Assert.False(Named("Hints.HintPopupObj").activeSelf);
		Assert.False(GameManager.ManagerRef.isPlayerInputRestricted);
	}

	[Fact]
	public void AHintNeedingMoreVisitsOrNumberedZeroShowsNothing()
	{
		// Without impressions, scene 14 hides the hint button, and scene 9 does not show it
		// either.
		LoadScene(14);
		Run("event HINTSHOW");
		Assert.False(Named("Hints.HintButtonObj").activeSelf);

		LoadScene(9);
		Run("event HINTSHOW");
		Assert.False(Named("Hints.HintButtonObj").activeSelf);
	}
}
