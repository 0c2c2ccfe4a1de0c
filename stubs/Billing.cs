// Stands in for billing: the purchase proxy, the bonus wheel's special purchases and subscriptions.
// Nothing is ever paid here: each purchase request is kept and answered unpaid.
using System.Collections.Generic;
using UnityEngine;

public class PurchaseProxy
{
	public static readonly List<string> Requests = new List<string>();

	public static void Purchase(string productId)
	{
		Requests.Add(productId);
		Debug.Log("PurchaseProxy: " + productId + " not paid (no billing here)");
	}
}

// The bonus wheel's special purchases; the last (index 3) is the second jackpot wedge.
public class SpinWheelPurchaseHandler
{
	public static List<Dictionary<string, object>> SpecialPurchases()
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		foreach (string id in new[] { "wheel_extra_spin", "wheel_double_prize", "wheel_triple_prize", "wheel_second_jackpot" })
		{
			list.Add(new Dictionary<string, object> { { "id", id } });
		}
		return list;
	}
}

public class SubscriptionHandler
{
	// Asks the store to collect the subscription's reward now; no subscription is ever paid here.
	public void ForceCollectWithServer()
	{
		Debug.Log("SubscriptionHandler: no paid subscription, nothing to collect");
	}
}
