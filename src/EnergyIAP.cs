using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's energy popups: the one-time free refill, and the shop with the store's prices.
/// </summary>
public class EnergyIAP : MonoBehaviour
{
	public static EnergyIAP EnergyIAPref;

	public GameObject EnergyFreePopup;
	public GameObject EnergyShopPopup;
	public Text RefillPriceText;
	public Text InfinitePriceText;

	void Awake()
	{
		EnergyIAPref = this;
	}

	public void ShowEnergyFreePopup()
	{
		EnergyFreePopup.SetActive(true);
	}

	public void ShowPopup()
	{
		RefillPriceText.text = Purchaser.purchaserRef.GetLocalizedRefillPrice();
		InfinitePriceText.text = Purchaser.purchaserRef.GetLocalizedInfinitePrice();
		EnergyShopPopup.SetActive(true);
	}
}
