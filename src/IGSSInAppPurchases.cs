/// <summary>
/// Implemented by screens that react to the result of an in-app purchase.
/// </summary>
public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string id);

	void PurchaseFailed(string id);
}
