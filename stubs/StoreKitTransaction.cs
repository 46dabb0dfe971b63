// Stand-in for the app-store plugin's record of a completed purchase.
public class StoreKitTransaction
{
	public string productIdentifier;
}
