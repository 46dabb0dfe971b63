/*
 * Wraps the StoreKit binding behind static events. Init creates one host object holding the
 * product ids and options, Start adds a StoreKitManager and requests product data, and OnEnable
 * routes StoreKitManager callbacks to handlers that republish them. Only one purchase runs at a
 * time, tracked by the static currentlyPurchasing, whose empty id means idle; every success and
 * failure path resets it. Each new session requests product data again and resets that tracker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseManager : StaticScript
{
    public static PurchaseManager instance;
    private bool useReceiptVerification;
    /// <summary>
    /// Product ids sent with every product data request; set only by the first Init.
    /// </summary>
    private string[] purchaseList = new string[0];
    private string androidPublicKey = string.Empty;

    public static event Action<Purchase> OnProductPurchaseSuccess;
    public static event Action<Purchase> OnProductPurchaseFailed;
    public static event Action OnRestorePurchasesSuccess;
    public static event Action OnRestorePurchasesFailed;
    public static event Action OnProductListUpdated;
    public static event Action<JSONWrapper> OnProductReceipt;
    public static event Action OnProductReceiptValidationSuccessful;
    public static event Action OnProductReceiptValidationFailed;

    public static List<PurchaseProduct> products = null;
    /// <summary>
    /// An empty id means no purchase is in flight; this value is built through the implicit string
    /// conversion.
    /// </summary>
    private static Purchase currentlyPurchasing = string.Empty;
    private static bool canMakePayments = false;

    public static void Init(string[] purchaseList)
    {
        PurchaseManager.Init(purchaseList, false);
    }

    public static void Init(string[] purchaseList, bool useReceiptVerification)
    {
        PurchaseManager.Init(purchaseList, useReceiptVerification, string.Empty);
    }

    public static void Init(string[] purchaseList, bool useReceiptVerification, string androidPublicKey)
    {
        // Later calls are ignored, so options from a second Init never apply.
        if (!instance)
        {
            instance = new GameObject("PurchaseManager").AddComponent<PurchaseManager>();
            instance.purchaseList = purchaseList;
            instance.useReceiptVerification = useReceiptVerification;
            instance.androidPublicKey = androidPublicKey;
        }
    }

    public static bool CanPurchase()
    {
        return StoreKitBinding.canMakePayments();
    }

    void Start()
    {
        // StoreKitManager lives on its own new object, which is given a StaticScript as well.
        new GameObject().AddComponent<StoreKitManager>().gameObject.AddComponent<StaticScript>();
        HandleNewSession();
    }

    void OnEnable()
    {
        SessionHandler.onNewSession += HandleNewSession;

        StoreKitManager.productListReceived += HandleStoreKitManagerProductListReceived;

        StoreKitManager.purchaseSuccessful += HandleProductPurchaseSuccess;
        StoreKitManager.purchaseCancelled += HandlePurchaseCancelled;
        // Failures and cancellations share one handler, so subscribers see both as
        // OnProductPurchaseFailed.
        StoreKitManager.purchaseFailed += HandlePurchaseCancelled;

        StoreKitManager.receiptValidationFailed += HandleReceiptValidationFailed;
        StoreKitManager.receiptValidationRawResponseReceived += HandleReceiptValidationRawResponseReceived;
        StoreKitManager.receiptValidationSuccessful += HandleReceiptValidationSuccessful;

        StoreKitManager.restoreTransactionsFailed += HandleRestoreTransactionsFailed;
        StoreKitManager.restoreTransactionsFinished += HandleRestoreTransactionsSuccess;
    }

    private void HandleReceiptValidationRawResponseReceived(string obj)
    {
        if (OnProductReceipt != null) OnProductReceipt(new JSONWrapper(obj));
    }

    private void HandleReceiptValidationFailed(string reason)
    {
        if (OnProductReceiptValidationFailed != null)
            OnProductReceiptValidationFailed();
    }

    private void HandleReceiptValidationSuccessful()
    {
        if (OnProductReceiptValidationSuccessful != null)
            OnProductReceiptValidationSuccessful();
    }


    /// <summary>
    /// Must remove exactly the handlers OnEnable added: the events are static, so a missed one
    /// would keep calling this disabled component.
    /// </summary>
    void OnDisable()
    {
        SessionHandler.onNewSession -= HandleNewSession;

        StoreKitManager.productListReceived -= HandleStoreKitManagerProductListReceived;

        StoreKitManager.purchaseSuccessful -= HandleProductPurchaseSuccess;
        StoreKitManager.purchaseCancelled -= HandlePurchaseCancelled;
        StoreKitManager.purchaseFailed -= HandlePurchaseCancelled;

        StoreKitManager.receiptValidationFailed -= HandleReceiptValidationFailed;
        StoreKitManager.receiptValidationRawResponseReceived -= HandleReceiptValidationRawResponseReceived;
        StoreKitManager.receiptValidationSuccessful -= HandleReceiptValidationSuccessful;

        StoreKitManager.restoreTransactionsFailed -= HandleRestoreTransactionsFailed;
        StoreKitManager.restoreTransactionsFinished -= HandleRestoreTransactionsSuccess;
    }

    public static bool PurchaseProduct(Purchase type)
    {
        // Returns false without contacting the store while another purchase is pending. Callers
        // learn the outcome only through the success or failed events.
        if (!string.IsNullOrEmpty(currentlyPurchasing.id))
            return false;

        currentlyPurchasing = type;

        // Always requests a quantity of one.
        StoreKitBinding.purchaseProduct(type.id, 1);
        Screen.fullScreen = false;


        return true;
    }

    private void HandlePurchaseCancelled(string error)
    {
        // Reports the product that was in flight, then returns to idle.
        RaisePurchaseFailedEvent(currentlyPurchasing);
        currentlyPurchasing = string.Empty;
    }

    private void HandleProductPurchaseSuccess(StoreKitTransaction product)
    {
        if (useReceiptVerification)
        {
            // With verification on, success is reported only when validateMacAppStoreReceipt
            // returns true; otherwise the product fails and the tracker resets.
            var res = StoreKitBinding.validateMacAppStoreReceipt();
            if (res)
            {
                // The reported Purchase is built from the transaction's product id, without a
                // receipt.
                FinalisePurchase(new Purchase(product.productIdentifier));
            }
            else
            {
                // Fails with the transaction's product id rather than the tracked one.
                RaisePurchaseFailedEvent(new Purchase(product.productIdentifier));
                currentlyPurchasing = string.Empty;
            }
        }
        else
        {
            FinalisePurchase(new Purchase(product.productIdentifier));
        }
    }

    private void HandleRestoreTransactionsSuccess()
    {
        if (OnRestorePurchasesSuccess != null) OnRestorePurchasesSuccess();
    }

    private void HandleRestoreTransactionsFailed(string reason)
    {
        if (OnRestorePurchasesFailed != null)
            OnRestorePurchasesFailed();
    }

    private void FinalisePurchase(Purchase product)
    {
        // Handlers run while currentlyPurchasing still holds the product, so a PurchaseProduct
        // call made from a handler returns false.
        RaisePurchaseSuccessEvent(product);
        currentlyPurchasing = string.Empty;
        // Anything the success handlers wrote to PlayerPrefs reaches disk immediately.
        PlayerPrefs.Save();
    }

    public static void RestorePurchases()
    {
        // The outcome arrives through OnRestorePurchasesSuccess or OnRestorePurchasesFailed.
        StoreKitBinding.restoreCompletedTransactions();
    }

    public static PurchaseProduct GetProduct(string identifier)
    {
        // Null until the first product list arrives; unknown ids also give null.
        if (products == null)
            return null;

        foreach (var product in products)
        {
            if (product.identifier == identifier)
                return product;
        }

        return null;
    }

    private void RaiseUpdateEvent()
    {
        if (OnProductListUpdated != null)
            OnProductListUpdated();
    }

    private void RaisePurchaseSuccessEvent(Purchase iap)
    {
        if (OnProductPurchaseSuccess != null)
            OnProductPurchaseSuccess(iap);
    }

    private void RaisePurchaseFailedEvent(Purchase iap)
    {
        if (OnProductPurchaseFailed != null)
            OnProductPurchaseFailed(iap);
    }

    private void HandleNewSession()
    {
        StoreKitBinding.requestProductData(purchaseList);
        // Resetting here clears any purchase left pending from a previous session.
        currentlyPurchasing = string.Empty;
    }

    private void HandleStoreKitManagerProductListReceived(List<StoreKitProduct> productList)
    {
        List<PurchaseProduct> purchaseProducts = new List<PurchaseProduct>();
        foreach (StoreKitProduct product in productList)
        {
            PurchaseProduct purchaseProduct = new PurchaseProduct(
                product.productIdentifier,
                product.title,
                product.description,
                product.price,
                product.currencySymbol,
                product.currencyCode,
                product.formattedPrice
            );
            purchaseProducts.Add(purchaseProduct);
        }
        // The whole list is replaced, not merged, before subscribers are told.
        products = purchaseProducts;
        RaiseUpdateEvent();
    }

    void OnApplicationQuit()
    {
    }
}
