/*
 * Wraps Unity IAP as a persistent singleton that registers seven non-consumable products, allows
 * one purchase at a time and routes each delivered purchase either to the ad switch or to a
 * customization unlock. Start claims Instance and calls Initialize, which hands the catalogue to
 * UnityPurchasing. The store answers asynchronously through OnInitialized, which stores the two
 * references that IsInitialized checks. BuyProductID keeps the caller's callback and closes the
 * canBuy gate; ProcessPurchase or OnPurchaseFailed reopens the gate and invokes that callback with
 * the outcome.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

// Adds a listener (see ProcessPurchase) to process any purchases made.

public class IAPController : MonoBehaviour, IStoreListener
{
    private IExtensionProvider StoreExtensionProvider;
    /// <summary>
    /// This holds the callback from the latest BuyProductID call. It is never cleared, so a later
    /// ProcessPurchase, such as one from a restore, invokes it again.
    /// </summary>
    private Action<bool> PurchaseCompleted;

    // Product identifiers for the non-consumable products.
    public static string NoAdsId
    {
        get { return "no_ads"; }
    }

    public static string DiceId
    {
        get { return "dice_skin"; }
    }

    public static string RubikId
    {
        get { return "puzzle_skin"; }
    }

    public static string AlphabetId
    {
        get { return "alphabet_skin"; }
    }

    public static string MinesweeperId
    {
        get { return "minesweeper_skin"; }
    }

    public static string LegoId
    {
        get { return "bricks_skin"; }
    }

    public static string KeyboardId
    {
        get { return "keyboard_skin"; }
    }

    /// <summary>
    /// Null until OnInitialized runs. PriceSetter reads it directly, so prices appear only after
    /// initialization.
    /// </summary>
    public IStoreController StoreController { get; private set; }

    public static IAPController Instance { get; private set; }

    private void Start()
    {
        // A second copy destroys itself and returns before initializing, so only the first
        // instance talks to the store.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        if (StoreController == null)
        {
            Initialize();
        }
    }

    private void Initialize()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized)
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(NoAdsId, ProductType.NonConsumable);
        // Every id registered here must also be matched in ProductIdToNumber; otherwise its
        // purchase unlocks the Rubik texture by default.
        builder.AddProduct(DiceId, ProductType.NonConsumable);
        builder.AddProduct(RubikId, ProductType.NonConsumable);
        builder.AddProduct(AlphabetId, ProductType.NonConsumable);
        builder.AddProduct(MinesweeperId, ProductType.NonConsumable);
        builder.AddProduct(LegoId, ProductType.NonConsumable);
        builder.AddProduct(KeyboardId, ProductType.NonConsumable);

        // Initialization is asynchronous: the result arrives later through OnInitialized or
        // OnInitializeFailed, and IsInitialized stays false until then.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized
    {
        get
        {
            // Only say we are initialized if both the Purchasing references are set.
            return StoreController != null && StoreExtensionProvider != null;
        }
    }

    /// <summary>
    /// Gate against overlapping purchases: it closes when a purchase starts and reopens only in
    /// ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    private bool canBuy = true;
    public void BuyProductID(string productId, Action<bool> action)
    {
        // While a purchase is in flight, the call is ignored and the action is never invoked. The
        // same holds for the not-initialized and unavailable branches below, which only log.
        if (!canBuy)
        {
            return;
        }

        // If Purchasing has been initialized ...
        if (IsInitialized)
        {
            Product product = StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                canBuy = false;
                // Stored before InitiatePurchase, so the callback is in place whichever store
                // callback arrives.
                PurchaseCompleted = action;
                StoreController.InitiatePurchase(product);
            }
            else            // ... report the unavailability of the product.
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
        if (!IsInitialized)
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is attempted only on Apple platforms. Restored products come back through
        // ProcessPurchase and are unlocked exactly like new purchases.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");
            IAppleExtensions apple = StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // This is called when Unity IAP has been successfully initialized.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        StoreController = controller;
        StoreExtensionProvider = extensions;
    }

    // This is called when Unity IAP encounters an unrecoverable initialization error. Maybe it was working before and the network connection broke, etc.
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // A failure is only logged. StoreController stays null, so later buy and restore calls log
        // and return.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// This is called when a purchase completes.
    /// May be called at any time after OnInitialized().
    /// Returns the type of processing you've implemented:
    /// - PurchaseProcessingResult.Complete: indicates the store plugin should be signaled that
    ///    the purchase was consumed and it should not retry.
    /// - PurchaseProcessingResult.Pending: indicates we've received the purchase data but are still
    ///    processing it (perhaps for validation, unlocking content, etc...) and should not complete
    ///    the transaction until later, as it might not have been properly processed.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Reopens the gate for any delivered purchase, including restored ones that no
        // BuyProductID call started.
        canBuy = true;
        if (String.Equals(args.purchasedProduct.definition.id, NoAdsId, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            RemoveAds.NoAds = true;
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // Any other id is treated as a skin and mapped to its SpecialTextures value; for
            // example, bricks_skin becomes Lego.
            CustomizationController.RestoreItem(ProductIdToNumber(args.purchasedProduct.definition.id));
        }
        OnPurchaseCompleted(true);
        // Complete tells the store the transaction is finished and must not be delivered again, so
        // the unlock above has to be done first.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// This is called when a purchase fails.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {   
        // A product purchase attempt did not succeed. Check failureReason for more detail.
        canBuy = true;
        OnPurchaseCompleted(false);
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    private static SpecialTextures ProductIdToNumber(string productId)
    {
        // Ids that match no branch keep this default, so an unknown id yields Rubik.
        var n = SpecialTextures.Rubik;
        if (String.Equals(productId, DiceId, StringComparison.Ordinal))
        {
            n = SpecialTextures.Dice;
        }
        else if (String.Equals(productId, RubikId, StringComparison.Ordinal))
        {
            n = SpecialTextures.Rubik;
        }
        else if (String.Equals(productId, AlphabetId, StringComparison.Ordinal))
        {
            n = SpecialTextures.Alphabet;
        }
        else if (String.Equals(productId, MinesweeperId, StringComparison.Ordinal))
        {
            n = SpecialTextures.Minesweeper;
        }
        else if (String.Equals(productId, LegoId, StringComparison.Ordinal))
        {
            n = SpecialTextures.Lego;
        }
        else if (String.Equals(productId, KeyboardId, StringComparison.Ordinal))
        {
            n = SpecialTextures.Keyboard;
        }
        return n;
    }

    private void OnPurchaseCompleted(bool result)
    {
        // No-op until a BuyProductID call has stored a callback.
        if (PurchaseCompleted != null)
        {
            PurchaseCompleted(result);
        }
    }
}
