/*
 * Checks the level-select menu: starting a level by tapping a pillar, ignored and locked taps,
 * running out of energy with a free refill and then the shop, the title and video ad across runs,
 * the unlock sequence for a new level and the rating popup. Tests set saved values before NewRun
 * or a scene load so the menu starts in the state under test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void TappingAnUnlockedPillarStartsItsLevelThroughTheLoadingScene()
	{
		// One tap sets impressions to 1, records level 1 and scene 12, plays the tap sound and
		// loads scene 11; one more frame reaches scene 12 with EnergyCount at 2.
		Run("event IntroOver", "tap Pillar1");

		Assert.Equal(1, Save.CurrentLevelImpressionsCount);
		Assert.Equal(1, Save.GetLastPlayedLevel());
		Assert.Equal(12, Save.GetMainMenuSelectedSceneID());
		Assert.Equal(1, Count("Sound MenuPillarTap"));
		Assert.Equal(1, Count("Scene 11 (Loading) loaded"));
		Host.Frame();
		Assert.Equal(12, Scene);
		Assert.Equal(2, Save.EnergyCount);
	}

	[Fact]
	public void TapsAreIgnoredUntilTheIntroIsOverAndLockedPillarsNeverStart()
	{
		// Before IntroOver the tap adds no impression; after it, tapping Pillar2 also starts
		// nothing and the scene stays 10.
		Run("tap Pillar1");
		Assert.Equal(0, Save.CurrentLevelImpressionsCount);

		Run("event IntroOver", "tap Pillar2");
		Assert.Equal(1, Save.GetMainMenuIntialSceneStatus());
		Assert.Equal(0, Save.CurrentLevelImpressionsCount);
		Assert.Equal(10, Scene);
	}

	[Fact]
	public void OutOfEnergyTheFreeRefillIsOfferedOnceThenTheShop()
	{
		Run("event IntroOver");
		// At zero energy the first tap shows the free popup and sets energy to 3; at zero again,
		// the shop popup shows the localized refill price and no level starts.
		Save.EnergyCount = 0;
		Run("tap Pillar1");
		Assert.True(Named("EnergyShop.EnergyFreePopup").activeSelf);
		Assert.Equal(3, Save.EnergyCount);

		Save.EnergyCount = 0;
		Run("tap Pillar1");
		Assert.True(Named("EnergyShop.EnergyShopPopup").activeSelf);
		Assert.Equal(Purchaser.purchaserRef.GetLocalizedRefillPrice(), Named("EnergyShop.RefillPriceText").GetComponent<Text>().text);
		Assert.Equal(0, Save.CurrentLevelImpressionsCount);
		Assert.Equal(10, Scene);
	}

	[Fact]
	public void WithMoreThanTwoLevelsUnlockedThereIsNoFreeRefill()
	{
		// With three levels unlocked, empty energy goes straight to the shop popup.
		Save.SetNumberOfLevelUnlocked(3);
		Save.SetMainMenuIntialSceneStatus(1);
		Save.EnergyCount = 0;
		NewRun(true);
		Run("tap Pillar3");
		Assert.False(Named("EnergyShop.EnergyFreePopup").activeSelf);
		Assert.True(Named("EnergyShop.EnergyShopPopup").activeSelf);
	}

	[Fact]
	public void TheTitleShowsOncePerRunFromTheSecondSessionAndNonBuyersSeeAnInterstitial()
	{
		// The title is hidden on the first run and shown on the next, when one video ad is
		// counted; reloading scene 10 hides it again, and by the later load two video ads are
		// counted.
		Run("event IntroOver");
		Assert.False(Named("MainMenu.GameTitleTextObj").activeSelf);

		NewRun(true);
		Assert.True(Named("MainMenu.GameTitleTextObj").activeSelf);
		Assert.Equal(1, Count("Ad shown: video"));
		LoadScene(10);
		Assert.False(Named("MainMenu.GameTitleTextObj").activeSelf);

		Save.IsAnyPurchaseHappenedEver = 1;
		LoadScene(10);
		Assert.Equal(2, Count("Ad shown: video"));
	}

	[Fact]
	public void ANewlyUnlockedLevelPlaysTheUnlockSequenceAndAsksForARating()
	{
		// Three unlocked levels, last played level 2 and a pending unlock sequence make the menu
		// open in the unlock sequence.
		Save.SetMainMenuIntialSceneStatus(1);
		Save.SetNumberOfLevelUnlocked(3);
		Save.SetLastPlayedLevel(2);
		Save.IsNewLevelUnlockMenuSeq = true;
		NewRun(true);
		Assert.True(Named("Pillar2.GemObj").activeSelf);
		Assert.True(Named("Pillar2.TilesObj").activeSelf);
		Assert.True(Named("Pillar3.PillarUnlockEffect").activeSelf);
		Assert.NotEqual(0, Named("Island").transform.localPosition.x);

		// After 9 seconds the camera and menu player sit at Pillar3's x, the island is back at 0,
		// the pillar has its theme color, the gem sound played once, the flag is cleared and the
		// rating popup is shown.
		Run("wait 9");
		Vector3 pillar = Named("Pillar3").transform.position;
		Assert.Equal(pillar.x, Named("MainCamera").transform.position.x);
		Assert.Equal(pillar.x, Named("MenuPlayer").transform.position.x);
		Assert.Equal(0, Named("Island").transform.localPosition.x);
		Assert.Equal(Named("Pillar3").GetComponent<PillarColor>().ThemeColor, Named("Pillar3").GetComponent<MeshRenderer>().material.color);
		Assert.Equal(1, Count("Sound GemCollection (pitch 1, volume 0.6)"));
		Assert.False(Save.IsNewLevelUnlockMenuSeq);
		Assert.True(Named("MainMenu.RateUsPopUpObj").activeSelf);

		// Rating opens a link once, records 1 and hides the popup.
		Run("click MainMenuController RateUsClicked");
		Assert.Equal(1, Count("Opens https://"));
		Assert.Equal(1, Save.GetRateUS());
		Assert.False(Named("MainMenu.RateUsPopUpObj").activeSelf);
	}

	[Fact]
	public void TheRatingIsAskedFromThreeUnlockedLevelsAndClosingOnlyHidesIt()
	{
		// With two levels unlocked no rating popup shows; with three it shows, and escape hides it
		// while GetRateUS stays 0.
		Save.SetMainMenuIntialSceneStatus(1);
		Save.SetNumberOfLevelUnlocked(2);
		Save.IsNewLevelUnlockMenuSeq = true;
		NewRun(true);
		Run("wait 8");
		Assert.False(Named("MainMenu.RateUsPopUpObj").activeSelf);

		Save.SetNumberOfLevelUnlocked(3);
		Save.IsNewLevelUnlockMenuSeq = true;
		NewRun(true);
		Run("wait 8", "key escape");
		Assert.False(Named("MainMenu.RateUsPopUpObj").activeSelf);
		Assert.Equal(0, Save.GetRateUS());
	}
}
