// Stand-in for the ad SDK's Android plug-in. There is no ad network here: an interstitial is "cached"
// while Application.internetReachability says the network is reachable, and "showing" it raises the
// events an ad raises when it shows and closes.
using System;
using UnityEngine;

public static class ChartboostAndroid
{
	static bool cached;

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
	{
		Debug.Log("Chartboost: init");
	}

	public static void cacheInterstitial(string location)
	{
		cached = Application.internetReachability != NetworkReachability.NotReachable;
		if(cached) ChartboostAndroidManager.Raise(ChartboostAndroidManager.didCacheInterstitialEvent, location);
		else ChartboostAndroidManager.Raise(ChartboostAndroidManager.didFailToCacheInterstitialEvent, location);
	}

	public static void showInterstitial(string location)
	{
		if(!cached)
		{
			ChartboostAndroidManager.Raise(ChartboostAndroidManager.didFailToCacheInterstitialEvent, location);
			return;
		}
		ChartboostAndroidManager.Raise(ChartboostAndroidManager.didShowInterstitialEvent, location);
		ChartboostAndroidManager.Raise(ChartboostAndroidManager.didFinishInterstitialEvent, "close");
	}
}

public static class ChartboostAndroidManager
{
	public static Action didFailToCacheMoreAppsEvent;
	public static Action<string> didCacheInterstitialEvent;
	public static Action didCacheMoreAppsEvent;
	public static Action<string> didFinishInterstitialEvent;
	public static Action<string> didFinishMoreAppsEvent;
	public static Action didCloseMoreAppsEvent;
	public static Action<string> didFailToCacheInterstitialEvent;
	public static Action<string> didShowInterstitialEvent;
	public static Action didShowMoreAppsEvent;
	public static Action<string> didFailToLoadUrlEvent;

	internal static void Raise(Action<string> handlers, string value)
	{
		if(handlers != null) handlers(value);
	}
}
