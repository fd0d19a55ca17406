/*
 * Shows rewarded and interstitial ads from an object kept across scene loads. A rewarded ad pays
 * only when it finishes, and the popup check is made when the ad is asked for, not when it ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Advertisment : MonoBehaviour
{
	public static Advertisment AdvertismentManagerRef;

	public string RewardedPlacementID = "rewardedVideo";
	public string InterstitialPlacementID = "video";

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		AdvertismentManagerRef = this;
	}

	public bool isRewardedAdLoaded()
	{
		return Advertisement.IsReady(RewardedPlacementID);
	}

	public void ShowRewardedAds()
	{
		// A video asked for from the open hint popup pays with the hint; any other pays with energy.
		bool isHintRequest = HintManager.HintRef != null && HintManager.HintRef.HintPopupObj.activeInHierarchy;
		ShowOptions Options = new ShowOptions();
		Options.resultCallback = (ShowResult Result_) =>
		{
			if (Result_ == ShowResult.Finished)
			{
				if (isHintRequest)
				{
					HintManager.HintRef.VideoWatched();
				}
				else
				{
					// Sets energy to 3 rather than adding 3.
					SaveManager.SaveManagerRef.RefillEnergyBar(3);
				}
			}
		};
		Advertisement.Show(RewardedPlacementID, Options);
	}

	public void ShowInterstitialAd()
	{
		Advertisement.Show(InterstitialPlacementID, new ShowOptions());
	}
}
