/*
 * Drives the in-game HUD and the pause, save-me and death sequences, and other scripts reach it
 * through the static Reference. Update fades out the black screen after a retry and copies the
 * current-run counters from PersistantGameData into the labels every frame. Same_Me_Count_Down
 * spins a pointer while time is slowed, and when the pointer reaches its end it starts PlayDeath.
 * Press_Save_Me either spends a save-me through UseSaveMe or freezes time and opens the buy
 * pop-up. PlayDeath scores the run, adds it to the saved totals and bests, and then freezes time
 * behind the death screen. Most of the timing depends on Time.timeScale, because WaitForSeconds
 * counts scaled time.
 */
using UnityEngine;
using System.Collections;

public class In_Game_And_Pause : MonoBehaviour {

	public static In_Game_And_Pause Reference;
	public toscene deadto;

	public GameObject[] counts;
	public UILabel circuit_amount,shield_amount, save_me_amount,distance_amount,distance_multi;

	//black screen (fade in)
	public GameObject black_screen; //the object
	private UIWidget black_screen_widget;
	/// <summary>
	/// Starts at 1 and falls by 0.6 per scaled second, so a full fade from 1 to 0 takes about 1.7
	/// seconds.
	/// </summary>
	public float alpha = 1.0f; //changing alpha
	
	//save me animations
	public GameObject sm_pointer;
	public float sm_count_speed;
	/// <summary>
	/// Set while the save-me dial is held and cleared when it is clicked; it makes the pointer turn
	/// four times faster (4000 against 1000).
	/// </summary>
	public bool sm_count_speed_up;
	public GameObject[] spark_particle;

	//the Real Deal
	public GameObject TonyReal;
	public GameObject TonyExplode;

	//buy save me 
	public GameObject buysaveme_obj;

	//death stuff
	public GameObject DeathGUI;
	public UILabel[] death_lables;
	public bool playcoutsound;

	//new score
	public GameObject newscore_sprite;

	//death messages
	public GameObject[] death_message;

	//flags
	public bool in_game_buy_saveme;

	//internet
	public NetworkReachability isonline;


	//loading messages
	public GameObject loading_obj; //big black bg (with grey gui widgets)
	public GameObject loading_message; //loading message GUI widget
	public GameObject time_out_message; //time out GUI widget
	/// <summary>
	/// Lets Buy_save_me_yes ignore a second tap while the loading screen is up, so no second
	/// purchase starts.
	/// </summary>
	public bool showing_message;
	
	
	//rate this app
	public GameObject rate_message;
	
	
	//quit app
	public GameObject quite_message;

	void Start(){
		Reference = this;
		black_screen_widget = black_screen.GetComponent<UITexture>();
		Reference = this;
	}

	void Update(){
		//transition effect
		if(System_manager.retry){
			// The widget gets the alpha before it is lowered, so what is shown trails by one
			// frame; once alpha reaches 0 the screen is hidden.
			black_screen_widget.alpha = alpha;
			alpha = alpha - (Time.deltaTime * 0.6f);

			if(alpha <= 0){
				alpha = 0;
				black_screen.SetActive(false);
			}
		}
		else{
			black_screen.SetActive(false);
		}

		circuit_amount.text = PersistantGameData.Reference.CircuitAmountCurrentGame.ToString();
		shield_amount.text = PersistantGameData.ShieldAmount.ToString();

		distance_amount.text = PersistantGameData.Reference.DistanceCurrentGame.ToString();

		// Below 6 the label shows the multiplier, so 5 gives "x5"; 6 or more gives "Max".
		if(System_manager.Reference.dis_multi < 6)
		{
			distance_multi.text = "x" + System_manager.Reference.dis_multi.ToString();
		}
		else
		{
			distance_multi.text = "Max";
		}

		if(System_manager.Reference.saveme_on){
			save_me_amount.text = "x " + PersistantGameData.SaveMeAmount.ToString();
		}
	}

	public IEnumerator Resume(){

		// WaitForSeconds counts scaled time, so at 0.001 each 0.0005 s wait lasts about 0.5 real
		// seconds. The three-step countdown therefore takes about 1.5 s before time and control
		// come back.
		Time.timeScale =  0.001f;

		System_manager.Reference.pause = false;
		
		counts[0].SetActive(true);
		yield return new WaitForSeconds(0.0005f);
		counts[0].SetActive(false);
		counts[1].SetActive(true);
		yield return new WaitForSeconds(0.0005f);
		counts[1].SetActive(false);
		counts[2].SetActive(true);
		yield return new WaitForSeconds(0.0005f);
		counts[2].SetActive(false);
		Time.timeScale = 1;
		CharacterMovement.Reference.controllable = true;
	}

	public void Same_Me_Count_Down(){

		if(!playcoutsound){
			Music_SFX.Reference.MenuSound(2,false);
			playcoutsound = true;
		}

		Time.timeScale = 0.01f;

		// deltaTime is scaled, so a 1/60 s frame at 0.01 gives about 0.000167. The pointer then
		// turns about 0.17 degrees per call, or about 0.67 degrees when sped up.
		sm_count_speed = Time.deltaTime * 1000;

		if(sm_count_speed_up)
		{
			sm_count_speed = Time.deltaTime * 4000;
		}

		sm_pointer.transform.Rotate(new Vector3(0,0,1),sm_count_speed);
        // eulerAngles.z wraps at 360, so starting from the 300 set by UseSaveMe the pointer passes
        // 0 and reaches this window 120 degrees later. The window is 5 degrees wide, wider than
        // the steps traced above, so a step cannot jump over it.
        if(sm_pointer.transform.eulerAngles.z >= 60 && sm_pointer.transform.eulerAngles.z <= 65)
		{
			sm_pointer.transform.eulerAngles = new Vector3(0,0,60);
			Music_SFX.Reference.StopMSound(2);
			StartCoroutine(PlayDeath());
			Time.timeScale = 0.001f;
		}
	}

	public void Press_Save_Me(){
		Music_SFX.Reference.StopMSound(2);
		
		if(PersistantGameData.SaveMeAmount > 0){
			StartCoroutine(UseSaveMe());
		}
		else 
		{
			Time.timeScale = 0;

			System_manager.Reference.saveme_on = false;

			//open the pop message
			buysaveme_obj.SetActive(true);
		}
	}

	public IEnumerator UseSaveMe(){
		print("saveMe");
		Player_Health.Reference.hittable = false;
		
		// The new count is saved at once, so the spent save-me stays spent even if the run ends
		// right after.
		PersistantGameData.SaveMeAmount -=1;
		PersistantGameData.SaveItems();
		
		sm_pointer.transform.eulerAngles = new Vector3(0,0,300);
		Player_Health.Reference.health = 2; //player get normal
		System_manager.Reference.saveme_on = false;
		System_manager.Reference.stopsections = false;
		Time.timeScale = 1;
		
		Player_Health.Reference.hittable = false;



		// Every enemy in the pool that is in use gets health 0; enemies not in use are left alone.
		for(int i = 0; i < EnemySpawn.Reference.numOfe; i = i + 1){
			
			if(EnemySpawn.Reference.pool_enemy_script[i].enemystate == es.inuse){
				
				EnemySpawn.Reference.pool_enemy_script[i].health = 0;
				
			}
		}
		//clear all enemies
		
		CharacterMovement.Reference.PlayerState = PState.run;
		CharacterMovement.Reference.controllable = true;
		
		// The two spark objects emit for 0.4 s each, one after the other. With the 0.1 s wait
		// after them, the player stays unhittable for about 0.9 s after time resumes.
		for(int i =0;i < 2;i++){
			spark_particle[i].particleSystem.enableEmission = true;
			yield return new WaitForSeconds(0.4f);
			spark_particle[i].particleSystem.enableEmission = false;
		}
		
		yield return new WaitForSeconds(0.1f);
		Player_Health.Reference.hittable = true;

		if(GoogleAnalytics.instance){
            GoogleAnalytics.instance.StartCoroutine("LogScreen", "Use SaveMe");
        }
		
	}


	public IEnumerator PlayDeath(){

		// Time crawls at 0.001, so the 0.001 s wait below lasts about one real second, with
		// TonyReal already hidden.
		Time.timeScale = 0.001f;

		TonyReal.SetActive(false);
		System_manager.Reference.saveme_on = false;

		yield return new WaitForSeconds(0.001f);

		Time.timeScale = 1;
		TonyExplode.SetActive(true);
		Music_SFX.Reference.PlayerSound(7,false);
		TonyExplode.animation["explode_tony"].speed = 5;

		//circuit chaser:
		death_lables[0].text =PersistantGameData.Reference.DistanceCurrentGame.ToString();
        death_lables[1].text = PersistantGameData.Reference.CircuitAmountCurrentGame.ToString();
        death_lables[2].text = PersistantGameData.Reference.EnemiesKilledCurrentGame.ToString();
        
		//total score
		int temp_score = PersistantGameData.Reference.DistanceCurrentGame + PersistantGameData.Reference.CircuitAmountCurrentGame * 3 + PersistantGameData.Reference.EnemiesKilledCurrentGame * 5 + PersistantGameData.Reference.PowerUpsCollectedCurrentGame * 10;
		// Score is distance plus 3 per circuit, 5 per kill and 10 per power-up. For example, 500,
		// 20, 4 and 2 give 500 + 60 + 20 + 20 = 600.
		death_lables[3].text = temp_score.ToString();
		
		// Only a strictly higher score becomes the new best and shows newscore_sprite; a tie does
		// neither.
		if(temp_score > PersistantGameData.BestScoreLocal){
			
			newscore_sprite.SetActive(true);
			
			
			PersistantGameData.BestScoreLocal = temp_score;
			
		}
		
		//show them what killed them
		death_message[Player_Health.Reference.way_of_death].SetActive(true);

		//save stats
		PersistantGameData.CircuitAmountOwned += PersistantGameData.Reference.CircuitAmountCurrentGame;
		PersistantGameData.CircuitAmountOwned += PersistantGameData.Reference.EnemiesKilledCurrentGame;
		
		PersistantGameData.DistanceTravelled += PersistantGameData.Reference.DistanceCurrentGame;
		
		if(PersistantGameData.Reference.DistanceCurrentGame > PersistantGameData.BestDistance){
			PersistantGameData.BestDistance = PersistantGameData.Reference.DistanceCurrentGame;
		}
		
		PersistantGameData.EnemiesKilled += PersistantGameData.Reference.EnemiesKilledCurrentGame;
		
		if(PersistantGameData.Reference.EnemiesKilledCurrentGame > PersistantGameData.MostEnemiesKilled){
			PersistantGameData.MostEnemiesKilled = PersistantGameData.Reference.EnemiesKilledCurrentGame;
		}
		
		
		if(PersistantGameData.Reference.CircuitAmountCurrentGame > PersistantGameData.MostCircuit){
			PersistantGameData.MostCircuit = PersistantGameData.Reference.CircuitAmountCurrentGame;
		}
		//increment number of play
		PersistantGameData.NumberOfPlays ++;
		
		//for auto rating
		PersistantGameData.NumberOfPlays_forrate ++;
		
		
		// On the first death ever there is no FirstLaunch key yet, so settings are saved as well.
		// The two keys are then written as ints: 1 for FirstLaunch and 0 for TutorialStatus. Later
		// deaths save only items and stats.
		if(!PlayerPrefs.HasKey("FirstLaunch"))
		{
			PersistantGameData.SaveItems();
			PersistantGameData.SaveSettings();
			PersistantGameData.SaveStats();

			PlayerPrefs.SetInt("FirstLaunch", System.Convert.ToInt32(true));
			PlayerPrefs.SetInt("TutorialStatus", System.Convert.ToInt32(false));
		}
		else
		{
			PersistantGameData.SaveItems();
			PersistantGameData.SaveStats();
		}

		yield return new WaitForSeconds(0.5f);
		System_manager.Reference.InGameGUI.SetActive(false);
		DeathGUI.SetActive(true);


		if(GoogleAnalytics.instance){
            GoogleAnalytics.instance.StartCoroutine("LogScreen", "Dead");
        }

		// Zero time freezes the scene behind the death screen; Deadloadscene sets it back to 1.
		Time.timeScale = 0;

	}

	public IEnumerator Multi_scale_up(){

		Vector3 big    = new Vector3(0.6f,0.6f,1); 
		// Scales up to 0.6 and then back to the resting scale once the first tween has finished.
		Vector3 org    = new Vector3(0.1869427f,0.1869427f,1); 

		TweenScale.Begin(distance_multi.gameObject, 0.2f, big);

		yield return new WaitForSeconds(0.2f);

		TweenScale.Begin(distance_multi.gameObject, 0.2f, org);
	}

	public void Show_load_message(){

		loading_obj.SetActive(true);
		loading_message.SetActive(true);
		time_out_message.SetActive(false);

		showing_message = true;
	}

	public void Hide_load_message(){
		loading_obj.SetActive(false);
		showing_message = false;
	}
}
