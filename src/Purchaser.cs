/*
 * Sets up Unity IAP for four products and handles their purchase results. Start initializes once,
 * since the controller is static and survives new instances. UnityPurchasing then calls
 * OnInitialized, which stores the controller and extensions, sets save flags for non-consumables
 * that already have receipts, and replaces the default price strings with store-localized ones.
 * Buy methods only start a purchase; ProcessPurchase later updates save data, HUDs and analytics
 * by matching the product ID. Each method that touches the store checks IsInitialized first and
 * does nothing beyond at most a log when it is false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Represents available items to purchase with their product IDs.
/// - Supports 'Restore Purchases'.
/// - Buys consumable and non-consumable products.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{	public static string PRODUCT_ID_LOSTVALLEY_PACK="com.pridanex.lostvalleypack";
	public static string PRODUCT_ID_ENERGYREFILL_PACK="com.pridanex.refillenergy"; 
	public static string PRODUCT_ID_INFINITEPACK_ORIGINAL_PACK="com.pridanex.energyinfinite.original";
	public static string PRODUCT_ID_INFINITEPACK_PACK="com.pridanex.energyinfinite";

	/// <summary>
	/// Static, so a Purchaser created in a later scene sees the store already initialized.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	public static Purchaser purchaserRef;
	/// <summary>
	/// The price getters return these strings, which keep their defaults until initialization
	/// succeeds; the first default is a placeholder dash.
	/// </summary>
	private string PriceValueString="--";
	private string RefillPriceValueString="$ 0.99";
	private string InfinitePriceValueString="$ 1.99";
	private string InfiniteOriginalPriceValueString="$ 3.99";
	void Awake(){
		purchaserRef = this;
	}
	// Use this for initialization
	void Start () {
		// Only the controller is checked here; InitializePurchasing also requires the extension
		// provider.
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}
	public void InitializePurchasing() 
	{
		if (IsInitialized())
		{
			return;
		}
		// Product types decide store handling: the energy refill can be bought repeatedly, while
		// non-consumables keep receipts that the two Check methods read.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(PRODUCT_ID_LOSTVALLEY_PACK, ProductType.NonConsumable);
		builder.AddProduct(PRODUCT_ID_ENERGYREFILL_PACK, ProductType.Consumable);
		builder.AddProduct(PRODUCT_ID_INFINITEPACK_PACK, ProductType.NonConsumable);
		builder.AddProduct(PRODUCT_ID_INFINITEPACK_ORIGINAL_PACK, ProductType.NonConsumable);
		// Initialization is asynchronous; results arrive in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}
	public string GetLocalizedPriceValue(){
		return PriceValueString;
	}
	public string GetLocalizedRefillPrice(){
		return RefillPriceValueString;
	}
	public string GetLocalizedInfinitePrice(){
		return InfinitePriceValueString;
	}
	public string GetLocalizedInfiniteOriginalPrice(){
		return InfiniteOriginalPriceValueString;
	}
	void SetLocalizedPriceValue(){
		if (IsInitialized()) {
			// Called only from OnInitialized, after the controller has been stored.
			PriceValueString=m_StoreController.products.WithID (PRODUCT_ID_LOSTVALLEY_PACK).metadata.localizedPriceString.ToString ();
			RefillPriceValueString=m_StoreController.products.WithID (PRODUCT_ID_ENERGYREFILL_PACK).metadata.localizedPriceString.ToString ();
			InfiniteOriginalPriceValueString=m_StoreController.products.WithID (PRODUCT_ID_INFINITEPACK_ORIGINAL_PACK).metadata.localizedPriceString.ToString ();
			InfinitePriceValueString=m_StoreController.products.WithID (PRODUCT_ID_INFINITEPACK_PACK).metadata.localizedPriceString.ToString ();
		}
	}
	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	public void CheckAlreadyPurchased(){
		if (IsInitialized ()) {
			Product product = m_StoreController.products.WithID (PRODUCT_ID_LOSTVALLEY_PACK);
			// A receipt on this non-consumable means it was bought before, so the flag is set
			// again each time the store initializes.
			if (product !=null && product.hasReceipt) {
				SaveManager.SaveManagerRef.PackOnePurchased = 1;
			}
		}
	}
	public void CheckInfinitePackAlreadyPurchased(){
		if (IsInitialized ()) {
			Product product =m_StoreController.products.WithID (PRODUCT_ID_INFINITEPACK_PACK);
			if (product != null && product.hasReceipt) {
				SaveManager.SaveManagerRef.InfinitePackPurchased=1;
				if(EnergyManager.EnergyManagerRef!=null){
					EnergyManager.EnergyManagerRef.HideEnergyBarHUD();
				}
			}
		}
	}
	public void BuyLostValleyPack()
    {
		BuyProductID(PRODUCT_ID_LOSTVALLEY_PACK);
    }
	public void BuyRefillEnergyPack()
    {
		BuyProductID (PRODUCT_ID_ENERGYREFILL_PACK);
    }
	public void BuyInfiniteEnergyPack(){
		BuyProductID (PRODUCT_ID_INFINITEPACK_PACK);
	}
	void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // Products the store did not return or marks unavailable are skipped with a log.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The result comes back later through ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore runs only on iOS and macOS through the Apple extension; restored products are
        // delivered again through ProcessPurchase.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
		// Order matters: the receipt checks and price reads need m_StoreController, which is set
		// only on the two lines above.
		CheckAlreadyPurchased ();
		CheckInfinitePackAlreadyPurchased ();
		SetLocalizedPriceValue ();
    }

    /// <summary>
    /// On failure the store stays uninitialized, so buys and restores keep logging and prices keep
    /// their defaults.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		// Ordinal comparison matches IDs exactly, case included; this branch notifies the paywall
		// and in-game HUD when they exist.
		if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_LOSTVALLEY_PACK, StringComparison.Ordinal))
		{
			Debug.Log("ProductSuccessfullyPurchased");
			if(PaywallController.PaywallControllerRef!=null){
				PaywallController.PaywallControllerRef.ProductSuccessfullyPurchased();
			}
			if(GameHUD.GameHudRef!=null){
				GameHUD.GameHudRef.ProductSuccessfullyPurchased();
			}
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
		// These checks run after the first if/else, so refill and infinite purchases are handled
		// here.
		if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_ID_ENERGYREFILL_PACK, StringComparison.Ordinal))
	        {
		// The energy refill passes 3 to RefillEnergyBar and records that a purchase has happened.
		SaveManager.SaveManagerRef.RefillEnergyBar(3);
		SaveManager.SaveManagerRef.IsAnyPurchaseHappenedEver=1;
		if (GameAnalyticsScript.FlurryAgent != null) {
			GameAnalyticsScript.FlurryAgent.service.LogEvent ("IAP_REFILL_PURCHASED");
		}
	        }
		// Sets the same flag CheckInfinitePackAlreadyPurchased restores, and hides the energy HUD.
		if (String.Equals (args.purchasedProduct.definition.id, PRODUCT_ID_INFINITEPACK_PACK, StringComparison.Ordinal)) {
			SaveManager.SaveManagerRef.InfinitePackPurchased = 1;
			SaveManager.SaveManagerRef.IsAnyPurchaseHappenedEver=1;
			if(EnergyManager.EnergyManagerRef!=null){
				EnergyManager.EnergyManagerRef.HideEnergyBarHUD();
			}
			if (GameAnalyticsScript.FlurryAgent != null) {
				GameAnalyticsScript.FlurryAgent.service.LogEvent ("IAP_COMPLETEPACK_PURCHASED");
			}
		}
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
	}
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID and reason; no game state changes.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
