/*
 * Splash scene: starts the ad SDK, caches an interstitial, plays the intro movie full screen, then
 * loads circuit_chaser, drawing loadTexture stretched across the screen while the scene is up.
 */
using UnityEngine;

public class Opening : MonoBehaviour {
	
	public Texture loadTexture;

	void Start()
	{
	
		
    	ChartboostAndroid.init( "YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true );
    	ChartboostAndroid.cacheInterstitial(null) ;
		
		CoroutinePlayMovie();
	}
	


	protected void CoroutinePlayMovie()
	{
		// Unity pauses while the movie plays, so the scene load runs after it ends or a tap
		// cancels it.
		Handheld.PlayFullScreenMovie("cc_ingame_mp4_960x540.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		Application.LoadLevel("circuit_chaser");
	}

	
	 void OnGUI ()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadTexture, ScaleMode.StretchToFill); //interface    

    }
     

}
