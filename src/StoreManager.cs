/*
 * A persistent singleton that sets up in-app purchases through Unity IAP, applies purchase results
 * to game progress, and offers thin wrappers for Chartboost ads. Start registers four products,
 * each with separate Google Play and Apple App Store IDs, and begins initializing purchasing.
 * OnInitialized stores the controller and replaces the default price strings with localized ones.
 * The buy methods go through BuyProductID, and completed purchases, including restored ones,
 * arrive asynchronously in ProcessPurchase. That method credits coins or removes ads through
 * ProgressManager and refreshes the shop screen when it is open. The class also holds screen_size,
 * which HUD code reads through instance.
 */
using System;
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class StoreManager : MonoBehaviour, IStoreListener {

    public const string F_EVENT_SOMETHING_PURCHASED = "_Purchased";
    public const string F_EVENT_SHOP_OPENED = "Shop_Opened";
    public const string F_EVENT_GAME_STARTED = "Game_Started";
    public const string F_EVENT_GAME_FINISHED = "Game_Finished";

    public int screenW;
    public int screenH;

    /// <summary>
    /// Read by InGameHUD.init as the scale factor for HUD elements; nothing in this class assigns
    /// it.
    /// </summary>
    public float screen_size;
    public float padding;

    IStoreController controller;
    IExtensionProvider extensions;
    /// <summary>
    /// Set only in OnInitialized; BuyProductID and RestorePurchases do nothing but log while it is
    /// false.
    /// </summary>
    public bool unityStoreInitialized;

    /// <summary>
    /// Default price strings, shown until OnInitialized overwrites them with the stores' localized
    /// prices.
    /// </summary>
    public string price1 = "1.99";
    public string price2 = "1.99";
    public string price3 = "3.99";
    public string price4 = "7.99";

    private static StoreManager _instance = null;
    public static StoreManager instance {
        get { return _instance; }
    }

    /// <summary>
    /// Keeps the first instance. Any later copy, such as one in a scene loaded again, destroys its
    /// own game object and returns before DontDestroyOnLoad is reached.
    /// </summary>
    void Awake() {
        if (_instance != null && _instance != this) {
            Destroy(this.gameObject);
            return;
        } else {
            _instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }

    // Use this for initialization
    void Start() {
        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // The first argument is the store-independent ID used everywhere else in this class; the
        // IDs table maps it to each store's own product identifier.
        builder.AddProduct("500_coins", ProductType.Consumable, new IDs {
                { "sprintdriver_500", GooglePlay.Name },
				{ "com.ralmevo.sprintdriver.500coins", AppleAppStore.Name }
            }
        );

        builder.AddProduct("1500_coins", ProductType.Consumable, new IDs {
                { "sprintdriver_1500", GooglePlay.Name },
				{ "com.ralmevo.sprintdriver.1500coins", AppleAppStore.Name }
            }
        );

        builder.AddProduct("4500_coins", ProductType.Consumable, new IDs {
                { "sprintdriver_4500", GooglePlay.Name },
				{ "com.ralmevo.sprintdriver.4500coins", AppleAppStore.Name }
            }
        );

        // NonConsumable, so the store keeps the ownership record and restore can deliver it again;
        // the coin packs are Consumable and can be bought repeatedly.
        builder.AddProduct("removeads", ProductType.NonConsumable, new IDs {
                { "sprintdriver_removeads", GooglePlay.Name },
				{ "com.ralmevo.sprintdriver.removeads", AppleAppStore.Name }
            }
        );

        // Asynchronous: the result comes back to this listener in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    // Called when Unity IAP system is ready to make purchases.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        Debug.Log("Unity IAP Initialized");
        this.controller = controller;
        this.extensions = extensions;
        this.unityStoreInitialized = true;

        Debug.Log("A: " + controller.products.WithID("500_coins").metadata.localizedPrice.ToString());
        Debug.Log("A: " + controller.products.WithID("1500_coins").metadata.localizedPrice.ToString());
        Debug.Log("A: " + controller.products.WithID("4500_coins").metadata.localizedPrice.ToString());
        Debug.Log("A: " + controller.products.WithID("removeads").metadata.localizedPrice.ToString());


        // The fields are filled in a different order from the log lines above: price1 is ad
        // removal, and price2 to price4 are the 500, 1500 and 4500 coin packs.
        price1 = controller.products.WithID("removeads").metadata.localizedPrice.ToString();
        price2 = controller.products.WithID("500_coins").metadata.localizedPrice.ToString();
        price3 = controller.products.WithID("1500_coins").metadata.localizedPrice.ToString();
        price4 = controller.products.WithID("4500_coins").metadata.localizedPrice.ToString();
    }

    // Called when Unity IAP encounters an unrecoverable initialization error.
    //
    // Note that this will not be called if Internet is unavailable; Unity IAP
    // will attempt initialization until it becomes available.
    public void OnInitializeFailed(InitializationFailureReason error) {
    }

    // Called when a purchase completes.
    //
    // May be called at any time after OnInitialized().
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        // A consumable product has been purchased by this user.
        if (String.Equals(e.purchasedProduct.definition.id, "500_coins", StringComparison.Ordinal)) {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));

            // Credits the coins first. The shop HUD is refreshed only if a MenuLogic is found on
            // the object named Main Camera and the shop layer is active.
            ProgressManager.inAppCoinsPurchase(500);
            MenuLogic MLogic = GameObject.Find("Main Camera").GetComponent(typeof(MenuLogic)) as MenuLogic;
            if (MLogic) {
                if (MenuUI._activeLayer == MenuUI.LAYER_SHOP) {
                    MLogic._menuUI._shopHUD.updateState();
                }
            }

        } else if (String.Equals(e.purchasedProduct.definition.id, "1500_coins", StringComparison.Ordinal)) {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));

            ProgressManager.inAppCoinsPurchase(1500);
            MenuLogic MLogic = GameObject.Find("Main Camera").GetComponent(typeof(MenuLogic)) as MenuLogic;
            if (MLogic) {
                if (MenuUI._activeLayer == MenuUI.LAYER_SHOP) {
                    MLogic._menuUI._shopHUD.updateState();
                }
            }

        } else if (String.Equals(e.purchasedProduct.definition.id, "4500_coins", StringComparison.Ordinal)) {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));

            ProgressManager.inAppCoinsPurchase(4500);
            MenuLogic MLogic = GameObject.Find("Main Camera").GetComponent(typeof(MenuLogic)) as MenuLogic;
            if (MLogic) {
                if (MenuUI._activeLayer == MenuUI.LAYER_SHOP) {
                    MLogic._menuUI._shopHUD.updateState();
                }
            }

        } else if (String.Equals(e.purchasedProduct.definition.id, "removeads", StringComparison.Ordinal)) {
            Debug.Log(String.Format("ProcessPurchase: PASS. Product: '{0}'", e.purchasedProduct.definition.id));

            // Besides recording the removal in progress, hides ads immediately.
            ProgressManager.inAppRemoveAds();
            AdsManager.hide();
            MenuLogic MLogic = GameObject.Find("Main Camera").GetComponent(typeof(MenuLogic)) as MenuLogic;
            if (MLogic) {
                if (MenuUI._activeLayer == MenuUI.LAYER_SHOP) {
                    MLogic._menuUI._shopHUD.updateState();
                }
            }

        } else {
            // Unknown IDs are only logged; the Complete result below still applies to them.
            Debug.Log(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", e.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    // Called when a purchase fails.
    public void OnPurchaseFailed(Product i, PurchaseFailureReason p) {
    }

    /// <summary>
    /// Private entry point for the public buy methods. The purchase runs asynchronously and ends in
    /// ProcessPurchase or OnPurchaseFailed. WithID finds nothing for an ID not registered in Start,
    /// and the check below then only logs.
    /// </summary>
    void BuyProductID(string productId) {
        if (unityStoreInitialized) {
            Product product = controller.products.WithID(productId);

            if (product != null && product.availableToPurchase) {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                controller.InitiatePurchase(product);
            } else {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        } else {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases() {
        if (!unityStoreInitialized) {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restore is attempted only on iPhone and macOS players, through the Apple extension.
        // Restored purchases come back through ProcessPurchase; the callback's result only reports
        // whether the restore request itself succeeded.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            Debug.Log("RestorePurchases started ...");

            var apple = extensions.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                });
        } else {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    public void requestAndShowAdMobAd() {

    }

    public void adMobCallback(string message) {
        
    }

    public void showAdMobAd() {
        
    }

    public void hideAdMobAd() {
        
    }

    public void showChartBoostAd() {
        Debug.Log("SHOW CHARTBOOST AD");
        // Shows an interstitial at the default location.
        Chartboost.showInterstitial(CBLocation.Default);
    }

    public void showChartBoostAnyway() {

    }

    public void showChartboostMoreApps() {
        Chartboost.showMoreApps(CBLocation.Default);
    }

    public void checkInternetConnection() {
        
    }

    public void checkInternetConnectionCallback(string message) {
        
    }

    /// <summary>
    /// Each buy method passes one of the IDs registered in Start, so the lookup in BuyProductID can
    /// find the product.
    /// </summary>
    public void buyNoAds() {
        BuyProductID("removeads");
    }

    public void buyNoAdsCallback(string message) {
        
    }

    public void buy500Coins() {
        BuyProductID("500_coins");
    }

    public void buy500CoinsCallback(string message) {
        
    }

    public void buy1500Coins() {
        BuyProductID("1500_coins");
    }

    public void buy1500CoinsCallback(string message) {
        
    }

    public void buy4500Coins() {
        BuyProductID("4500_coins");
    }

    public void buy4500CoinsCallback(string message) {
        
    }

    public void flurryLogEvent(string type) {
        
    }

    public void flurryLogEventWithParams(string type, string moto, string score, string coins) {
        
    }

    public void restorePurchases() {

    }

    public void restorePurchasesCallback(string message) {

    }

    public void lockScreen() {
        
    }

    public void unlockScreen() {
        
    }

    public bool isMusicPlaying() {
        return false;
    }
}
