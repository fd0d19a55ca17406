using UnityEngine;

/// <summary>
/// The level's energy bar: starting a level costs one energy, unless energy does not apply.
/// </summary>
public class EnergyManager : MonoBehaviour
{
	public static EnergyManager EnergyManagerRef;

	public GameObject EnergyBarHUD;
	public GameObject EnergyRewardeVideoIcon;

	void Awake()
	{
		EnergyManagerRef = this;
	}

	void Start()
	{
		if (SaveManager.SaveManagerRef.InfinitePackPurchased == 1 || SaveManager.SaveManagerRef.isGameWithoutEnergy)
		{
			HideEnergyBarHUD();
		}
		else
		{
			SaveManager.SaveManagerRef.EnergyCount--;
		}
	}

	public void ShowRewardedVideoIcon()
	{
		EnergyRewardeVideoIcon.SetActive(true);
	}

	public void HideEnergyBarHUD()
	{
		EnergyBarHUD.SetActive(false);
	}
}
