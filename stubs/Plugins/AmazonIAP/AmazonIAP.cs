// Stand-in for Amazon's billing plug-in. There is no store here: the item data lists the items asked
// for, and every purchase fails as unpaid, unless a test has called payNextPurchase for the next one.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAP
{
	static bool payNext;

	public static void initiateItemDataRequest(string[] items)
	{
		List<string> found = new List<string>(items);
		StoreAnswer.Later(() => { if(AmazonIAPManager.itemDataRequestFinishedEvent != null) AmazonIAPManager.itemDataRequestFinishedEvent(found); });
	}

	public static void initiatePurchaseRequest(string sku)
	{
		bool paid = payNext;
		payNext = false;
		Debug.Log("Amazon store: purchase " + sku);
		StoreAnswer.Later(() =>
		{
			if(paid && AmazonIAPManager.purchaseSuccessfulEvent != null) AmazonIAPManager.purchaseSuccessfulEvent(sku);
			if(!paid && AmazonIAPManager.purchaseFailedEvent != null) AmazonIAPManager.purchaseFailedEvent("unpaid");
		});
	}

	/// <summary>Only a test calls this: the next purchase is paid.</summary>
	public static void payNextPurchase()
	{
		payNext = true;
	}
}

public static class AmazonIAPManager
{
	public static Action<List<string>> itemDataRequestFinishedEvent;
	public static Action<string> purchaseSuccessfulEvent;
	public static Action<string> purchaseFailedEvent;
}
