/*
 * Tests PurchaseManager against StoreKitManager, whose flags the tests set to choose payment,
 * restore and receipt outcomes. Static handlers write every purchase event into log. Start inits
 * the manager with two product ids and runs two frames so the product list arrives. Each test then
 * checks the event order, the products, and whether a new purchase is accepted while one is
 * pending.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	/// <summary>
	/// Static because the handlers are attached once in the static constructor; each test instance
	/// clears it.
	/// </summary>
	static List<string> log = new List<string>();
	static string[] ids = { "gems10", "gems50" };

	static PurchaseTests()
	{
		PurchaseManager.OnProductListUpdated += () => log.Add("list");
		PurchaseManager.OnProductPurchaseSuccess += p => log.Add("paid " + p.id);
		PurchaseManager.OnProductPurchaseFailed += p => log.Add("failed " + p.id);
		PurchaseManager.OnRestorePurchasesSuccess += () => log.Add("restored");
		PurchaseManager.OnRestorePurchasesFailed += () => log.Add("restore failed");
		// s starts at -1, so the logged value shows whether Get wrote a status.
		PurchaseManager.OnProductReceipt += json => { int s = -1; json.Get<int>("status", ref s); log.Add("receipt " + s); };
		PurchaseManager.OnProductReceiptValidationSuccessful += () => log.Add("valid");
		PurchaseManager.OnProductReceiptValidationFailed += () => log.Add("invalid");
	}

	public PurchaseTests() { Host.Reset(); log.Clear(); }

	static void Start(bool verifyReceipts)
	{
		PurchaseManager.Init(ids, verifyReceipts);
		Host.Step(0.1f);
		Host.Step(0.1f);
	}

	[Fact]
	public void StoreListsTheRequestedProductsItHolds()
	{
		// Only gems10 is in the store, so of the two requested ids one product is listed with its
		// fields copied across, and gems50 looks up as null.
		StoreKitManager.storeProducts.Add(new StoreKitProduct { productIdentifier = "gems10", title = "Ten", description = "Ten gems",
			price = "0.99", currencySymbol = "$", currencyCode = "USD", formattedPrice = "$0.99" });
		Start(false);

		Assert.Equal(new[] { "list" }, log);
		PurchaseProduct p = Assert.Single(PurchaseManager.products);
		Assert.Same(p, PurchaseManager.GetProduct("gems10"));
		Assert.Equal("Ten|Ten gems|0.99|$|USD|$0.99", string.Join("|", p.title, p.description, p.price, p.currencySymbol, p.currencyCode, p.formattedPrice));
		Assert.Null(PurchaseManager.GetProduct("gems50"));

		// Whether a purchase is possible follows the store's paymentsAllowed flag.
		Assert.False(PurchaseManager.CanPurchase());
		StoreKitManager.paymentsAllowed = true;
		Assert.True(PurchaseManager.CanPurchase());
	}

	[Fact]
	public void UnpaidPurchaseFailsAndFreesTheNextOne()
	{
		Start(false);
		Assert.True(PurchaseManager.PurchaseProduct("gems10"));
		// A second purchase is refused while gems10 is pending. After one frame gems10 fails
		// unpaid and gems50 is accepted.
		Assert.False(PurchaseManager.PurchaseProduct("gems50"));
		Host.Step(0.1f);
		Assert.True(PurchaseManager.PurchaseProduct("gems50"));
		Host.Step(0.1f);
		Assert.Equal(new[] { "list", "failed gems10", "failed gems50" }, log);
	}

	[Fact]
	public void ResumingAsksTheStoreAgainAndFreesAPurchaseUnderWay()
	{
		Host.Layout<SessionHandler>("SessionHandler", 0);
		Start(false);
		Assert.True(PurchaseManager.PurchaseProduct("gems10"));
		// Pausing and resuming through SessionHandler fetches the product list again, giving two
		// list events. It also releases the pending purchase so gems50 can start.
		Host.Pause(true);
		Assert.False(PurchaseManager.PurchaseProduct("gems50"));
		Host.Pause(false);
		Assert.True(PurchaseManager.PurchaseProduct("gems50"));
		Host.Step(0.1f);
		Assert.Equal(2, log.FindAll(l => l == "list").Count);
	}

	[Fact]
	public void PaidPurchaseSucceedsUnlessItsReceiptFailsVerification()
	{
		Start(false);
		StoreKitManager.payNextPurchase = true;
		PurchaseManager.PurchaseProduct("gems10");
		Host.Step(0.1f);
		Assert.Equal("paid gems10", log[log.Count - 1]);

		// With receipt verification on, the same paid purchase ends as failed, and a new purchase
		// is accepted afterwards.
		Host.Reset();
		Start(true);
		StoreKitManager.payNextPurchase = true;
		PurchaseManager.PurchaseProduct("gems10");
		Host.Step(0.1f);
		Assert.Equal("failed gems10", log[log.Count - 1]);
		Assert.True(PurchaseManager.PurchaseProduct("gems50"));
	}

	[Fact]
	public void RestoreAndReceiptAnswersReachTheirEvents()
	{
		Start(false);
		PurchaseManager.RestorePurchases();
		Host.Step(0.1f);
		StoreKitManager.restoreSucceeds = true;
		PurchaseManager.RestorePurchases();
		// Each receipt answer raises its receipt event, with the status read from the JSON, before
		// its valid or invalid event.
		StoreKitManager.AnswerReceiptValidation("{\"status\":0}", true);
		StoreKitManager.AnswerReceiptValidation("{\"status\":21003}", false);
		Host.Step(0.1f);
		Assert.Equal(new[] { "list", "restore failed", "restored", "receipt 0", "valid", "receipt 21003", "invalid" }, log);
	}
}
