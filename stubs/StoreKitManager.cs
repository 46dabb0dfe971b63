// Stand-in for the app-store plugin's listener: the store's answers reach these events on the next frame.
// Only a test sets paymentsAllowed, storeProducts, payNextPurchase or restoreSucceeds, or calls AnswerReceiptValidation;
// they are forgotten when the listener is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
	public static event Action<List<StoreKitProduct>> productListReceived = delegate { };
	public static event Action<StoreKitTransaction> purchaseSuccessful = delegate { };
	public static event Action<string> purchaseCancelled = delegate { };
	public static event Action<string> purchaseFailed = delegate { };
	public static event Action<string> receiptValidationFailed = delegate { };
	public static event Action<string> receiptValidationRawResponseReceived = delegate { };
	public static event Action receiptValidationSuccessful = delegate { };
	public static event Action<string> restoreTransactionsFailed = delegate { };
	public static event Action restoreTransactionsFinished = delegate { };

	public static bool paymentsAllowed;
	public static List<StoreKitProduct> storeProducts = new List<StoreKitProduct>();
	public static bool payNextPurchase;
	public static bool restoreSucceeds;

	private static List<Action> answers = new List<Action>();

	void Update()
	{
		List<Action> due = answers;
		answers = new List<Action>();
		foreach (Action answer in due)
			answer();
	}

	void OnDestroy()
	{
		paymentsAllowed = payNextPurchase = restoreSucceeds = false;
		storeProducts.Clear();
		answers.Clear();
	}

	internal static void AnswerProducts(string[] productIdentifiers)
	{
		List<StoreKitProduct> found = storeProducts.FindAll(p => Array.IndexOf(productIdentifiers, p.productIdentifier) >= 0);
		answers.Add(() => productListReceived(found));
	}

	/// <summary>
	/// Each purchase uses up the payNextPurchase flag and captures it when the purchase is made, so
	/// only one purchase pays per setting; the real plugin's purchase result comes from the store
	/// instead.
	/// </summary>
	internal static void AnswerPurchase(string productIdentifier)
	{
		bool paid = payNextPurchase;
		payNextPurchase = false;
		answers.Add(() =>
		{
			if (paid)
				purchaseSuccessful(new StoreKitTransaction { productIdentifier = productIdentifier });
			else
				purchaseFailed("payment not made");
		});
	}

	internal static void AnswerRestore()
	{
		bool restored = restoreSucceeds;
		answers.Add(() =>
		{
			if (restored)
				restoreTransactionsFinished();
			else
				restoreTransactionsFailed("nothing restored");
		});
	}

	public static void AnswerReceiptValidation(string rawResponse, bool valid)
	{
		answers.Add(() =>
		{
			receiptValidationRawResponseReceived(rawResponse);
			if (valid)
				receiptValidationSuccessful();
			else
				receiptValidationFailed("receipt not valid");
		});
	}
}
