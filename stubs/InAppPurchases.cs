// Stand-in for the in-app purchase plug-in and the store's billing: it charges nobody. Every purchase
// answers unpaid (PurchaseFailed); only a test's own call may set paid.
using UnityEngine;

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string sku);
	void PurchaseFailed(string sku);
}

public class GSSInAppPurchases
{
	public class SKU
	{
		public string ID;
	}

	public static GSSInAppPurchases instance = new GSSInAppPurchases();
	internal static bool paid;

	/// <summary>[0] removes the ads, [1] unlocks all levels.</summary>
	public SKU[] SKUS = { new SKU { ID = "remove_ads" }, new SKU { ID = "unlock_all_levels" } };

	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		Debug.Log("Billing: " + id + (paid ? " paid" : " not paid"));
		if (paid) listener.PurchaseSuccessful(id); else listener.PurchaseFailed(id);
	}
}
