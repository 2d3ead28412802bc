/*
 * Subscribes handlers to the static ad events of ChartboostAndroidManager while enabled and
 * removes the same handlers when disabled. Most handlers only log. When an interstitial finishes
 * or fails to load, time scale goes back to 1 and the scene chosen by
 * In_Game_And_Pause.Reference.deadto is loaded, with System_manager.retry set to match.
 */
using UnityEngine;

public class ChartboostAndroidEventListener : MonoBehaviour {

	#region Observer pattern - best to setup in Awake/Start and tear down in OnDestroy

	private NetworkReachability isonline;
	// this will subscribe and unsubscribe from the events. Alternatively, you could wire your events up in the inspector
	void OnEnable()
	{
		// Both fail-to-cache events go to the didFailToLoad handlers. For interstitials, a caching
		// failure therefore leaves the game through the scene switch in
		// didFailToLoadInterstitialEvent.
		ChartboostAndroidManager.didFailToCacheMoreAppsEvent += didFailToLoadMoreAppsEvent;
		ChartboostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
		ChartboostAndroidManager.didCloseMoreAppsEvent += didCloseMoreAppsEvent;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent += didFailToLoadInterstitialEvent;
		ChartboostAndroidManager.didShowInterstitialEvent += didShowInterstitialEvent;
		ChartboostAndroidManager.didShowMoreAppsEvent += didShowMoreAppsEvent;
		ChartboostAndroidManager.didFailToLoadUrlEvent += didFailToLoadUrlEvent;
	}
	
	
	/// <summary>
	/// This must remove exactly the handlers added in OnEnable. The events are static, so a missed
	/// removal would keep calling into this listener after it is gone.
	/// </summary>
	void OnDisable()
	{
		ChartboostAndroidManager.didFailToCacheMoreAppsEvent -= didFailToLoadMoreAppsEvent;
		ChartboostAndroidManager.didCacheInterstitialEvent -= didCacheInterstitialEvent;
		ChartboostAndroidManager.didCacheMoreAppsEvent -= didCacheMoreAppsEvent;
		ChartboostAndroidManager.didFinishInterstitialEvent -= didFinishInterstitialEvent;
		ChartboostAndroidManager.didFinishMoreAppsEvent -= didFinishMoreAppsEvent;
		ChartboostAndroidManager.didCloseMoreAppsEvent -= didCloseMoreAppsEvent;
		ChartboostAndroidManager.didFailToCacheInterstitialEvent -= didFailToLoadInterstitialEvent;
		ChartboostAndroidManager.didShowInterstitialEvent -= didShowInterstitialEvent;
		ChartboostAndroidManager.didShowMoreAppsEvent -= didShowMoreAppsEvent;
		ChartboostAndroidManager.didFailToLoadUrlEvent -= didFailToLoadUrlEvent;
	}
	
	#endregion
	
	
	void didFailToLoadMoreAppsEvent()
	{
		Debug.Log( "didFailToLoadMoreAppsEvent" );
	}
	
	
	void didCacheInterstitialEvent( string location )
	{
		Debug.Log( "didCacheInterstitialEvent: " + location );
	}
	
	
	void didCacheMoreAppsEvent()
	{
		Debug.Log( "didCacheMoreAppsEvent" );
	}

	void didFailToCacheInterstitialEvent()
	{	
		isonline = Application.internetReachability;
		// Re-initialises and requests a new interstitial only when some network is reachable.
		// Offline it does nothing.
		if (isonline != NetworkReachability.NotReachable){
			ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE",true);
			ChartboostAndroid.cacheInterstitial (null);
		}
	}
	
	
	void didFinishInterstitialEvent( string param )
	{
		Debug.Log( "didFinishInterstitialEvent: " + param );
		
		// Time.timeScale is global and carries into the loaded scene, so normal speed is restored
		// before leaving.
		Time.timeScale = 1.0f;
		// For retry, circuit_chaser loads with System_manager.retry set to true. For menu, the
		// same scene loads with it false. For upgrade, the upgrade scene loads. A value outside
		// these three loads no scene.
		switch(In_Game_And_Pause.Reference.deadto){
		case toscene.menu:
			System_manager.retry  = false;
			Application.LoadLevel("circuit_chaser");
			break;
		case toscene.upgrade:
			System_manager.retry  = false;
			Application.LoadLevel("upgrade");
			break;
		case toscene.retry:
			System_manager.retry  = true;
			Application.LoadLevel("circuit_chaser");
			break;
		}
	}
	
	
	void didFinishMoreAppsEvent( string param )
	{
		Debug.Log( "didFinishMoreAppsEvent: " + param );
	}
	
	
	void didCloseMoreAppsEvent()
	{
		Debug.Log( "didCloseMoreAppsEvent" );
	}
	
	
	void didFailToLoadInterstitialEvent( string location )
	{
		Debug.Log( "didFailToLoadInterstitialEvent: " + location );
		// Uses the same exit as didFinishInterstitialEvent, so the game moves on whether the ad
		// plays or fails to load.
		Time.timeScale = 1.0f;
		switch(In_Game_And_Pause.Reference.deadto){
		case toscene.menu:
			System_manager.retry  = false;
			Application.LoadLevel("circuit_chaser");
			break;
		case toscene.upgrade:
			System_manager.retry  = false;
			Application.LoadLevel("upgrade");
			break;
		case toscene.retry:
			System_manager.retry  = true;
			Application.LoadLevel("circuit_chaser");
			break;
		}
	}
	
	
	void didShowInterstitialEvent( string location )
	{
		Debug.Log( "didShowInterstitialEvent: " + location );
	}
	
	
	void didShowMoreAppsEvent()
	{
		Debug.Log( "didShowMoreAppsEvent" );
	}
	
	
	void didFailToLoadUrlEvent( string url )
	{
		Debug.Log( "didFailToLoadUrlEvent: " + url );
	}
	
}
