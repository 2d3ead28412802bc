// Stand-in for Google's billing plug-in. There is no store here: billing is supported and every purchase
// fails as unpaid, unless a test has called payNextPurchase for the next one.
using System;
using UnityEngine;

public static class GoogleIAB
{
	static bool payNext;

	public static void init(string publicKey)
	{
		StoreAnswer.Later(() => { if(GoogleIABManager.billingSupportedEvent != null) GoogleIABManager.billingSupportedEvent(); });
	}

	public static void purchaseProduct(string sku)
	{
		bool paid = payNext;
		payNext = false;
		Debug.Log("Google store: purchase " + sku);
		StoreAnswer.Later(() =>
		{
			if(paid && GoogleIABManager.purchaseSucceededEvent != null) GoogleIABManager.purchaseSucceededEvent(sku);
			if(!paid && GoogleIABManager.purchaseFailedEvent != null) GoogleIABManager.purchaseFailedEvent("unpaid");
		});
	}

	/// <summary>Only a test calls this: the next purchase is paid.</summary>
	public static void payNextPurchase()
	{
		payNext = true;
	}
}

public static class GoogleIABManager
{
	public static Action billingSupportedEvent;
	public static Action<string> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
}
