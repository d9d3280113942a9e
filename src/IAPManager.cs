/*
 * Handles in-app purchases through Unity IAP. Start registers point packs, the truck products
 * listed by ShopInventory, a three-truck deal and a subscription, then waits for OnInitialized to
 * keep the store controller in static fields. The Buy methods set the static product-id fields and
 * the amount and flags that ProcessPurchase later compares with the purchased product's id to
 * decide what to grant. A purchase is therefore matched against whatever the last Buy call set.
 * Granted purchases are reported to FacebookMAnager and to Adjust as a revenue event.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using com.adjust.sdk;

public class IAPManager : MonoBehaviour, IStoreListener
{
    
    /// <summary>
    /// BuyConsumable overwrites this with Message's PointsId. ProcessPurchase compares against
    /// whatever value it holds at that time.
    /// </summary>
    public static string kProductIDConsumable = "points6800dcp";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.telnotra.dieselchallengepro";

    /// <summary>
    /// Being static, these persist across instances, so Start skips initialization once a
    /// controller exists.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Points granted when the consumable purchase is processed, copied from Message at the moment
    /// of buying.
    /// </summary>
    private int amountToAdd;

    private GameData Truck_data;
    private float spendingAmount;

    public string sku_ID;
    /// <summary>
    /// Picks the non-consumable grant in ProcessPurchase: true for the ShopInventory upgrade
    /// product, false for the three-truck deal.
    /// </summary>
    bool isWater;
    string _transactionid;
    // Use this for initialization
    void Start()
    {

        
        

        if (m_StoreController == null)
        {
            InitializePurchasing();
             
        }
    }

    int i;

    public void InitializePurchasing()
    {
        // Guards against registering products and initializing the store twice.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        
        // Point packs are registered as consumables with a Google Play id only.
        builder.AddProduct("points3100ddrp", ProductType.Consumable, new IDs {
                { "points3100ddrp", GooglePlay.Name},
                              });

        builder.AddProduct("points6800ddrp", ProductType.Consumable, new IDs {
                { "points6800ddrp", GooglePlay.Name},
                              });

        builder.AddProduct("points16300ddrp", ProductType.Consumable, new IDs {
                { "points16300ddrp", GooglePlay.Name},
                              });

        builder.AddProduct("points34500ddrp", ProductType.Consumable, new IDs {
                { "points34500ddrp", GooglePlay.Name},
                              });


        builder.AddProduct("points85000ddrp", ProductType.Consumable, new IDs {
                { "points85000ddrp", GooglePlay.Name},
                              });

        // Each truck id listed by ShopInventory becomes a non-consumable product.
        foreach (string skudid in ShopInventory.Instance.TruckIAP)
        {
            builder.AddProduct(skudid, ProductType.NonConsumable, new IDs{{skudid, GooglePlay.Name },});
        }
        //Truck Add
       
        builder.AddProduct("3truckdealddrp", ProductType.NonConsumable, new IDs {
                { "3truckdealddrp", GooglePlay.Name},});

        // The generic subscription id maps to separate store ids for the Apple App Store and
        // Google Play.
        builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs() {
                { kProductNameAppleSubscription, AppleAppStore.Name },
                { kProductNameGooglePlaySubscription, GooglePlay.Name },
            });

        // Initialization is asynchronous. The outcome arrives through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable()
    {
        // Id, points and price are copied from Message before the purchase starts, and
        // ProcessPurchase depends on them staying unchanged until it runs.
        kProductIDConsumable = Message.instance.PointsId;
        sku_ID = kProductIDConsumable;
        amountToAdd = Message.instance.amount;
        spendingAmount = Message.instance.usdd;
        Debug.Log("Product id of " + kProductIDConsumable + " is initialized to get"+ amountToAdd +" Amount");
        BuyProductID(kProductIDConsumable);
    }


    public void BuyNonConsumable()
    {
        isWater = true;
        kProductIDNonConsumable = ShopInventory.Instance.TurboIAp;
        sku_ID = kProductIDNonConsumable;
        BuyProductID(kProductIDNonConsumable);
    }

    public void BuyThreeTruck()
    {
        isWater = false;
        kProductIDNonConsumable = "3truckdealddrp";
        sku_ID = kProductIDNonConsumable;
        BuyProductID(kProductIDNonConsumable);
    }

    public void BuySubscription()
    {
        BuyProductID(kProductIDSubscription);
    }


    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // Takes the product's transactionID as it stands when the purchase starts, or null if
            // the product is unknown. AdjustTrackingIAP later sends this value.
            _transactionid = product != null ? product.transactionID : null;
            // A purchase starts only if the product exists and the store marks it available;
            // otherwise it is just logged.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else { 
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
           
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
           
            // The callback receives the store's restore result, which is logged.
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
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

   

    //Vaild Purchase
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ids are compared ordinally with the current static fields. Consumables add points,
        // non-consumables grant the upgrade or the trucks, and subscriptions and unknown ids are
        // only logged. The method returns Complete on every branch.
        if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ShopInventory.Instance.AddAmount(amountToAdd);
            // Both reports use Message.instance.usdd as it stands when the purchase is processed,
            // not when it was started.
            FacebookMAnager.Instance.softpurchase(kProductIDConsumable, Message.instance.usdd);
            AdjustTrackingIAP();

        }

        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            if (isWater)
            {
                ShopInventory.Instance.UpgradeTurboLevel();
                
            }
            else
            {
                TruckShop.Instance.Buy3Trucks();
            }
            FacebookMAnager.Instance.softpurchase(kProductIDNonConsumable, Message.instance.usdd);
            AdjustTrackingIAP();
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        }
        // Or ... a subscription product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
        // and when that save is delayed.

        return PurchaseProcessingResult.Complete;

    }

    private void AdjustTrackingIAP()
    {
        // Sends revenue in USD with the captured transaction id and the sku as a callback
        // parameter.
        AdjustEvent iap = new AdjustEvent("ADJUST_EVENT_TOKEN"); // Create event object with event token.
        iap.setRevenue(Message.instance.usdd, "USD"); // Set revenue (double) and currency (string).
        iap.setTransactionId(_transactionid);
        iap.addCallbackParameter("sku", sku_ID);
       
        Adjust.trackEvent(iap); // Track event.
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

    
        // A product purchase attempt did not succeed. Check PurchaseFailureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
