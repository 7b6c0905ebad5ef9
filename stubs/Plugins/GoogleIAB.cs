// Stand-in for the billing plug-in (an unpaid store answering on a later frame), written for this project's scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
}

public static class GoogleIAB
{
	public static Func<string, bool> owned = sku => false;

	public static void init(string publicKey) { }

	public static void purchaseProduct(string sku)
	{
		// Payment is never taken: the result depends only on owned, which says false by default,
		// so every purchase fails with "unpaid", unlike the plug-in, which asks the store.
		GoogleIABManager.Purchase(sku, owned(sku));
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> bought = new List<GooglePurchase>();
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			infos.Add(new GoogleSkuInfo { productId = sku });
			if (owned(sku)) bought.Add(new GooglePurchase { productId = sku });
		}
		GoogleIABManager.Query(bought, infos);
	}
}

public class GoogleIABManager : MonoBehaviour
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;

	static List<Action> queued = new List<Action>();
	static List<Action> due = new List<Action>();

	internal static void Purchase(string sku, bool paid)
	{
		queued.Add(() =>
		{
			if (paid) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = sku }); }
			else if (purchaseFailedEvent != null) purchaseFailedEvent("unpaid");
		});
	}

	internal static void Query(List<GooglePurchase> bought, List<GoogleSkuInfo> infos)
	{
		queued.Add(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(bought, infos); });
	}

	/// <summary>
	/// Each queued result fires on the second Update after it is queued, so callers see it one or
	/// two frames later. The real plug-in answers whenever the store does.
	/// </summary>
	void Update()
	{
		List<Action> now = due;
		due = queued;
		queued = new List<Action>();
		foreach (Action a in now) a();
	}
}
