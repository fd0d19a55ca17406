/*
 * Hides the paywall's own object once a purchase succeeds.
 */
using UnityEngine;

public class PaywallController : MonoBehaviour
{
	public static PaywallController PaywallControllerRef;

	void Awake()
	{
		PaywallControllerRef = this;
	}

	public void ProductSuccessfullyPurchased()
	{
		this.gameObject.SetActive(false);
	}
}
