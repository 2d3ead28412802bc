/*
 * Handles every in-game button according to its button_type, mostly by calling into
 * In_Game_And_Pause or by changing and saving persistent data. Leaving the scene goes through
 * Deadloadscene, which stops the sound, stores the destination, fades to black and shows an
 * interstitial after one second. The save-me dial speeds up when pressed and goes back to normal
 * speed when clicked.
 */
using UnityEngine;
using System.Collections;

public class In_Game_Buttons : MonoBehaviour {

	public button_type mytype;

	private void OnClick(){
		Music_SFX.Reference.MenuSound(1,false);
		switch(mytype){
			case button_type.pause:
			// Pausing is refused during a save-me countdown, at zero health, or while the tutorial
			// is playing.
			if(!System_manager.Reference.saveme_on && Player_Health.Reference.health != 0 && Tutorial.Reference.play_tut == false)
			{
				System_manager.Reference.pause = true;
				CharacterMovement.Reference.controllable = false;
				Time.timeScale = 0;
			}
			break;

			case button_type.resume:
				// Started by name on In_Game_And_Pause, so the countdown runs on that object
				// rather than on this button.
				In_Game_And_Pause.Reference.StartCoroutine("Resume");
			break;

			case button_type.menu:
				StartCoroutine(Deadloadscene(toscene.menu));
			break;
			
			case button_type.retry:
				StartCoroutine(Deadloadscene(toscene.retry));
			break;
			
			case button_type.upgrade:
				StartCoroutine(Deadloadscene(toscene.upgrade));
			break;

			case button_type.sm_mitter:
				In_Game_And_Pause.Reference.sm_count_speed_up = false;
				break;
			
			case button_type.sm_button:
				In_Game_And_Pause.Reference.Press_Save_Me();
			break;
			
			case button_type.sm_yes:
				In_Game_And_Pause.Reference.in_game_buy_saveme = true;
				Buy_save_me_yes();

			break;
			
			case button_type.sm_no:
				In_Game_And_Pause.Reference.buysaveme_obj.SetActive(false);
				In_Game_And_Pause.Reference.Hide_load_message();
				In_Game_And_Pause.Reference.StartCoroutine("PlayDeath");
			break;
			
			case button_type.share:
				Application.LoadLevel("facebook");
			break;


			// Yes and no both mark the app as rated and reset the play counter; later only resets
			// the counter.
			case button_type.rate_yes:

				PersistantGameData.RatedApp = true;
				PersistantGameData.NumberOfPlays_forrate = 0;
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.welvavogames.circuitchaser");
				
				In_Game_And_Pause.Reference.rate_message.SetActive(false);
				PersistantGameData.SaveStats();
				PersistantGameData.SaveSettings();

				break;

			case button_type.rate_no:
				
				PersistantGameData.RatedApp = true;
				PersistantGameData.NumberOfPlays_forrate = 0;
				
				PersistantGameData.SaveStats();
				PersistantGameData.SaveSettings();
				
				In_Game_And_Pause.Reference.rate_message.SetActive(false);
				
				break;

			case button_type.rate_later:
				PersistantGameData.NumberOfPlays_forrate = 0;
				
				PersistantGameData.SaveStats();
				In_Game_And_Pause.Reference.rate_message.SetActive(false);
			break;

			case button_type.quit_no:
				In_Game_And_Pause.Reference.quite_message.SetActive(false);
				break;
			case button_type.quit_yes:
				Application.Quit();
			break;


		}

	}

	private void OnPress(){
		switch(mytype){
		case button_type.sm_mitter:
			In_Game_And_Pause.Reference.sm_count_speed_up = true;
			break;
		}
	}

	private void Buy_save_me_yes(){
		// The loading-screen flag blocks a repeat purchase while one is pending, and
		// Kindle_checker decides which store API handles the purchase.
		if(!In_Game_And_Pause.Reference.showing_message){

			In_Game_And_Pause.Reference.Show_load_message();

			if(!Kindle_checker.Reference.iskindle){
				
				const string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
				GoogleIAB.init(key);
			}
			else{

				AmazonIAP.initiateItemDataRequest(new string[]{"com.welvavogames.circuitchaser.saveme5"});
				AmazonIAP.initiatePurchaseRequest("com.welvavogames.circuitchaser.saveme5");
			}
		}
	}

	public IEnumerator Deadloadscene(toscene whereto){

		Music_SFX.Reference.StopBGM();
		Music_SFX.Reference.StopAllSounds();

		// This coroutine loads no scene; it only records the destination in deadto.
		In_Game_And_Pause.Reference.deadto = whereto;

		// Time is set back to 1 first, so the one-second wait below passes in real time even when
		// leaving from a paused or frozen death screen.
		Time.timeScale = 1;
		CameraMove.Reference.BlackScreen();

		yield return new WaitForSeconds(1);
		
		print ("change");

		ChartboostAndroid.showInterstitial(null);

	}
}
