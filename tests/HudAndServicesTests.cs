using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class HudAndServicesTests : GameTest
{
	[Fact]
	public void TheMenuHudShowsSoundAndQuitAndALevelShowsBack()
	{
		Assert.False(Named("HUD.BackButton").activeSelf);
		Assert.True(Named("HUD.SoundButton").activeSelf);
		Assert.True(Named("HUD.QuitButton").activeSelf);
		// LoadScene also runs the host for half a second, so the level's scripts have started
		// before the buttons are checked.
		LoadScene(12);
		Assert.True(Named("HUD.BackButton").activeSelf);
		Assert.False(Named("HUD.SoundButton").activeSelf);
	}

	[Fact]
	public void EscapeShowsTheExitMessageAndASecondPressInTimeGoesToTheMenu()
	{
		LoadScene(12);
		Run("key escape");
		Assert.True(Named("HUD.LevelExitMessage").activeSelf);
		// 2.6 seconds outlasts the message, so the press below counts as a first press again and
		// the level stays at 12.
		Run("wait 2.6");
		Assert.False(Named("HUD.LevelExitMessage").activeSelf);
		Run("key escape");
		Assert.Equal(12, Scene);
		// A second press one second after the first comes while the message is still shown, so it
		// leaves for scene 10.
		Run("wait 1", "key escape");
		Assert.Equal(10, Scene);
	}

	[Fact]
	public void ToggleSoundSavesItSwapsTheSpriteAndSilencesTheGame()
	{
		Run("click GameHUD ToggleSound");
		Assert.Equal(0, AudioSourceManager.AudioSourceRef.GetSoundStatus());
		Assert.Equal("SoundOff", Named("HUD.SoundButton").GetComponent<Image>().sprite.name);
		// The intro has to be over before the pillar tap counts; with sound off the tap must print
		// no MenuPillarTap sound.
		Run("event IntroOver", "tap Pillar1");
		Assert.Equal(0, Count("Sound MenuPillarTap"));

		// NewRun(true) reboots with the last run's saves, so the SoundOff sprite has to come back
		// from the saved setting.
		NewRun(true);
		Assert.Equal("SoundOff", Named("HUD.SoundButton").GetComponent<Image>().sprite.name);
		Run("click GameHUD ToggleSound");
		Assert.Equal(1, AudioSourceManager.AudioSourceRef.GetSoundStatus());
		Assert.Equal("SoundOn", Named("HUD.SoundButton").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void HudButtonsLoadTheNextLevelTheGemLevelAndAnyLevel()
	{
		LoadScene(12);
		Run("click GameHUD LoadNextLevel");
		Assert.Equal(13, Scene);
		Run("click GameHUD GemCollection 15");
		Assert.Equal(15, Scene);
		// After the game moves from 12 through 13 to 15, the save is expected to report exactly 2
		// levels unlocked.
		Assert.Equal(2, Save.GetNumberOfLevelUnlocked());
		Run("click GameHUD LoadLevelSelection 14");
		Assert.Equal(14, Scene);
		Run("click GameHUD LoadLevelSelection 10");
		Assert.Equal(10, Scene);
	}

	[Fact]
	public void TheQuitPopupShowsAnInterstitialToNonBuyersAndHides()
	{
		Run("click GameHUD ShowQuitPopup");
		Assert.True(Named("HUD.QuitObj").activeSelf);
		Assert.True(GameManager.isMainMenuPopupOpen);
		Assert.Equal(1, Count("Ad shown: video"));
		Run("click GameHUD HideQuitPopup");
		Assert.False(Named("HUD.QuitObj").activeSelf);

		// Once the save marks a purchase, the second popup shows no ad, so the ad count stays at 1
		// while quitting prints once.
		Save.IsAnyPurchaseHappenedEver = 1;
		Run("click GameHUD ShowQuitPopup", "click GameHUD QuitGame");
		Assert.Equal(1, Count("Ad shown: video"));
		Assert.Equal(1, Count("Application quits"));
	}

	[Fact]
	public void ARewardedVideoRefillsEnergyAndBringsItsIconBackAfterEightSeconds()
	{
		LoadScene(12);
		Run("click GameHUD ShowRewardedAd");
		// Energy reads 3 after the video. The icon must still be hidden at 7.9 seconds and back by
		// 8.1, which pins its return to the eight-second mark.
		Assert.Equal(3, Save.EnergyCount);
		Assert.False(Named("EnergyBar.EnergyRewardeVideoIcon").activeSelf);
		Run("wait 7.9");
		Assert.False(Named("EnergyBar.EnergyRewardeVideoIcon").activeSelf);
		Run("wait 0.2");
		Assert.True(Named("EnergyBar.EnergyRewardeVideoIcon").activeSelf);
	}

	[Fact]
	public void OnATallScreenBackAndSoundMoveDown()
	{
		// The tall size is only in place while scene 12 loads. Putting back 1080 by 1920
		// afterwards still leaves both buttons at -60, and only loading scene 13 at the normal
		// size puts Back at 0.
		Screen.width = 1125;
		Screen.height = 2436;
		LoadScene(12);
		Screen.width = 1080;
		Screen.height = 1920;
		Assert.Equal(-60, Named("HUD.BackButton").transform.position.y);
		Assert.Equal(-60, Named("HUD.SoundButton").transform.position.y);
		LoadScene(13);
		Assert.Equal(0, Named("HUD.BackButton").transform.position.y);
	}

	[Fact]
	public void TheStoreStartsWithItsPricesAndDeclinesWhatNoTestApproved()
	{
		Assert.Equal(1, Count("OnInitialized: PASS"));
		Assert.Equal("--", Purchaser.purchaserRef.GetLocalizedRefillPrice());
		LoadScene(12);
		// No product was approved, so each of the three clicks ends in one OnPurchaseFailed,
		// nothing is saved as bought and the paywall stays up.
		Run("click GameHUD PurchasePack", "click Purchaser BuyRefillEnergyPack", "click Purchaser BuyInfiniteEnergyPack");
		Assert.Equal(3, Count("OnPurchaseFailed"));
		Assert.Equal(0, Save.PackOnePurchased);
		Assert.Equal(0, Save.InfinitePackPurchased);
		Assert.Equal(0, Save.IsAnyPurchaseHappenedEver);
		Assert.True(Named("Paywall").activeSelf);
	}

	[Fact]
	public void ApprovedPurchasesUnlockThePackRefillEnergyAndEndTheEnergyBar()
	{
		LoadScene(12);
		UnityPurchasing.ApproveForTest(Purchaser.PRODUCT_ID_LOSTVALLEY_PACK);
		Run("click GameHUD PurchasePack");
		Assert.Equal(1, Save.PackOnePurchased);
		Assert.False(Named("HUD.BuyFullVersion").activeSelf);
		Assert.False(Named("Paywall").activeSelf);

		UnityPurchasing.ApproveForTest(Purchaser.PRODUCT_ID_ENERGYREFILL_PACK);
		Run("click Purchaser BuyRefillEnergyPack");
		Assert.Equal(3, Save.EnergyCount);
		Assert.Equal(1, Save.IsAnyPurchaseHappenedEver);

		UnityPurchasing.ApproveForTest(Purchaser.PRODUCT_ID_INFINITEPACK_PACK);
		Run("click Purchaser BuyInfiniteEnergyPack");
		Assert.Equal(1, Save.InfinitePackPurchased);
		// The infinite pack hides the energy bar, and loading the next level keeps energy at 3.
		Assert.False(Named("EnergyBar.EnergyBarHUD").activeSelf);
		LoadScene(13);
		Assert.Equal(3, Save.EnergyCount);

		Run("click Purchaser RestorePurchases");
		Assert.Equal(1, Count("RestorePurchases FAIL. Not supported on this platform."));
	}

	[Fact]
	public void SigningInHidesTheButtonAndLetsAFinishedLevelReportItsAchievement()
	{
		Assert.Equal(1, Count("Play Games sign-in failed"));
		Assert.True(Named("HUD.GooglePlayButtonUI").activeSelf);
		Run("click GameHUD LoginGPGS");
		Assert.Equal(1, Count("Analytics event: GPGS_LOGINCLICKED"));
		Assert.False(Named("HUD.GooglePlayButtonUI").activeSelf);

		LoadScene(12);
		Run("click GemCollectionManager ShowGemColletionScene", "wait 1.1");
		Assert.Equal(1, Count("achievement ACHIEVEMENT_ID_LEVEL_01 progress 100"));
		// Calling SetAchievement(10) directly must print nothing, so the one achievement line from
		// level 12 stays the only one.
		GPGSmanager.GPGSRef.SetAchievement(10);
		Assert.Equal(1, Count("achievement"));
	}

	[Fact]
	public void SignedOutNoAchievementIsReported()
	{
		LoadScene(12);
		Run("click GemCollectionManager ShowGemColletionScene", "wait 1.1");
		Assert.Equal(0, Count("achievement"));
	}
}
