using UnityEngine;
using UnityEngine.Purchasing;
using System;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener {
    /// <summary>
    /// True while a purchase or restore is pending and input is blocked.
    /// </summary>
    public static bool PurchasingInputLockOn { get; private set; } = false;
    static public bool AdsRemoved => adsRemoved;
    static public bool InitializingDone { get; private set; } = false;

    /// <summary>
    /// Set only by a remove-ads purchase or restore handled in this session.
    /// </summary>
    private static bool adsRemoved = false;
    
	/// <summary>
	/// Static so the connection outlives this component and later instances skip initializing.
	/// </summary>
	private static IStoreController			m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider		m_StoreExtensionProvider;  // The store-specific Purchasing subsystems.

	// Product identifiers for all products capable of being purchased: 
	// "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
	// counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
	// also on each platform's publisher dashboard (iOS and Mac App stores), Google Play Android 
	// Developer Console.
	private static string[] spiritPurchaseIds = new string[]{"sbr_spirits_tier_1","sbr_spirits_tier_2","sbr_spirits_tier_3","sbr_spirits_tier_4","sbr_spirits_tier_5"};
	/// <summary>
	/// Paired by index with spiritPurchaseIds; both arrays must keep the same length and order.
	/// </summary>
	private static int[] spiritPurchaseValues = new int[]{16000,36000,100000,240000,500000};
	private static string removeAdsId = "sbr_remove_ads";

	void Start(){
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null) {
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}

    /// <summary>
    /// Input and the lock flag always change together; false blocks input and sets the lock.
    /// </summary>
    public static void ToggleInput(bool value) {
        EventSystemInputManager.ToggleInput(value);
        PurchasingInputLockOn = !value;
    }
    
	public void InitializePurchasing(){
		// If we have already connected to Purchasing ...
		if (IsInitialized()) {
			// ... we are done here.
			return;
		}
		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add a product to sell / restore by way of its identifier, associating the general identifier
		// with its store-specific identifiers.
		for (int i = 0; i < spiritPurchaseIds.Length; i++) builder.AddProduct(spiritPurchaseIds[i], ProductType.Consumable);
		// Remove-ads is non-consumable so the store keeps it for restore; spirit tiers can be
		// bought repeatedly.
		builder.AddProduct(removeAdsId, ProductType.NonConsumable);
		
		// Results arrive later through OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}
	
	
	private bool IsInitialized() {
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
    
	public void BuyRemoveAds() {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(removeAdsId);
    }

    void BuyProductID(string productId) {
        // If Purchasing has been initialized ...
        if (IsInitialized()) {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                ToggleInput(false);
                // Input stays blocked until ProcessPurchase or OnPurchaseFailed re-enables it.
                m_StoreController.InitiatePurchase(product);
            } else {
                // ... report the product look-up failure situation  
                ToggleInput(true);
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }else{
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            ToggleInput(true);
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases() {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized()) {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");
            // Input is re-enabled at once only if the restore reports failure; otherwise
            // ProcessPurchase does it.
            ToggleInput(false);

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                if (!result)ToggleInput(true);
            });
        } else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // 
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        // Set only after both references are stored, so GetPriceForProduct can use the controller.
        InitializingDone = true;
    }

	/// <summary>
	/// Returns null before initialization or when no product has that identifier.
	/// </summary>
	public static string GetPriceForProduct(string productId){
		if(!InitializingDone)return null;
		for (int i = 0; i < m_StoreController.products.all.Length; i++) {
			Product product = m_StoreController.products.all[i];
			if(product.definition.id == productId){
				return product.metadata.localizedPriceString;
			}
		}
		return null;
	}

    /// <summary>
    /// After a failure InitializingDone stays false, so prices stay null and buying stays refused.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error) {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    
	/// <summary>
	/// Ids match ordinally; a spirit tier adds the value at its index, e.g. tier 3 adds 100000.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		bool purchase = false;

		for (int i = 0; i < spiritPurchaseIds.Length; i++) {
			if(String.Equals(args.purchasedProduct.definition.id, spiritPurchaseIds[i], StringComparison.Ordinal)){
				Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				// Needs an object tagged Money Text; it shows the value AddMoney returns.
				GameObject.FindGameObjectWithTag("Money Text").GetComponent<MoneyText>().UpdateText(InfiniteDataManager.AddMoney(spiritPurchaseValues[i]));
			
				IAPFeedbackSpiritCreator.SpawnSpiritsFromCurrentCreator();

				purchase = true;
				break;
			}
		}
		
		// Remove-ads is stored persistently and in the static flag read by AdsRemoved.
		if(String.Equals(args.purchasedProduct.definition.id, removeAdsId, StringComparison.Ordinal)){
			purchase = true;
            InfiniteDataManager.RemoveAdsBought();
            adsRemoved = true;
		}

		// Unknown products are logged yet still completed, and input is unblocked either way.
		if(!purchase) Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		else InfiniteAnalyticsManager.RegisterGameTimeEvent(args.purchasedProduct.definition.id);

        ToggleInput(true);
        // Complete tells the store this purchase is fully handled and need not be delivered again.
        return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		// Unblocks input so the player is not left locked out after a failed purchase.
		ToggleInput(true);

		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

	public void BuyItem(PurchaseableItem item){
		// Goes through the same initialization and availability checks as any purchase.
		BuyProductID(item.itemId);
	}
}
