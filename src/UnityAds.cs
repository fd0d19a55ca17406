/*
 * Initialises the ad service with GameID in Start, on an object kept across scene loads, and
 * reports whether the rewarded placement is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
	public static UnityAds UnityAdsRef;

	public string GameID = "1000000";
	public string RewardedPlacementID = "rewardedVideo";

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		UnityAdsRef = this;
	}

	void Start()
	{
		Advertisement.Initialize(GameID);
	}

	public bool isRewardedVideoAvailable()
	{
		return Advertisement.IsReady(RewardedPlacementID);
	}
}
