// Stand-in for the Google Play billing plug-in: it answers unpaid; see README.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31;

public class GoogleIAB
{
	// what the stand-in reports as bought: only a test's own call puts a product here
	public static List<string> boughtInTest = new();
	static GoogleIABManager manager;

	public static void init(string publicKey) => manager = new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
	public static void queryInventory(string[] skus) => manager.Ask("queryInventory", skus);
	public static void purchaseProduct(string sku, string developerPayload) => manager.Ask("purchaseProduct", sku);
}

// answers each request on a later frame, as the service's answers come through the engine
public class GoogleIABManager : MonoBehaviour
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	List<Action> asked = new(), ready = new();

	internal void Ask(string request, params string[] skus)
	{
		Debug.Log("GoogleIAB." + request + " " + string.Join(", ", skus));
		List<GooglePurchase> bought = skus.Where(GoogleIAB.boughtInTest.Contains).Select(sku => new GooglePurchase { productId = sku }).ToList();
		asked.Add(() =>
		{
			Debug.Log("GoogleIAB answers " + request + ": " + (bought.Count > 0 ? "bought " + string.Join(", ", bought) : "unpaid"));
			if (request == "queryInventory")
				queryInventorySucceededEvent?.Invoke(bought, new());
			else if (bought.Count > 0)
				purchaseSucceededEvent?.Invoke(bought[0]);
			else
				purchaseFailedEvent?.Invoke("unpaid", 1);
		});
	}

	void Update()
	{
		ready.ForEach(answer => answer());
		(ready, asked) = (asked, new());
	}
}

public class GooglePurchase
{
	public string productId;

	public override string ToString() => productId;
}

public class GoogleSkuInfo
{
}

public class Utils
{
	public static void logObject(IEnumerable<object> list) => Debug.Log("[" + string.Join(", ", list) + "]");
}
