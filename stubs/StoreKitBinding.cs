// Stand-in for the app-store plugin's calls: billing answers unpaid; its answers come through StoreKitManager.
public class StoreKitBinding
{
	public static bool canMakePayments()
	{
		return StoreKitManager.paymentsAllowed;
	}

	public static void requestProductData(string[] productIdentifiers)
	{
		StoreKitManager.AnswerProducts(productIdentifiers);
	}

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		StoreKitManager.AnswerPurchase(productIdentifier);
	}

	public static bool validateMacAppStoreReceipt()
	{
		return false;
	}

	public static void restoreCompletedTransactions()
	{
		StoreKitManager.AnswerRestore();
	}
}
