// Stand-in for the in-app billing plug-in (its GoogleIAB, GoogleIABManager and Prime31 parts).
// There is no store here: every purchase is answered unpaid. Only a test's own call to
// GoogleIABManager.purchaseSucceeded makes one succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
}

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("billing: init");
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Debug.Log("billing: " + sku + " answered unpaid");
		if (GoogleIABManager.purchaseFailedEvent != null)
			GoogleIABManager.purchaseFailedEvent("unpaid", 0);
	}
}

public static class GoogleIABManager
{
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string, int> purchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;

	/// <summary>For tests only: reports a purchase of productId as made.</summary>
	public static void purchaseSucceeded(string productId)
	{
		purchaseSucceededEvent(new GooglePurchase { productId = productId });
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}
}
