using UnityEngine;

/// <summary>
/// The run's manager in the main scene: track speed, distance and its multiplier, and the save-me,
/// pause, rate and quit prompts.
/// </summary>
public class System_manager : MonoBehaviour 
{
	public static System_manager Reference;
	
	// Set before a scene load; the main scene then starts a run at once.
	public static bool retry;
	
	public float current_speed = 60.0f;
	public float move_speed;
	public int temp_current_kill;
	
	// The multiplier rises by one each multi_step of distance, up to 6, which the HUD shows as Max.
	public int dis_multi = 1;
	public float multi_step = 500.0f;
	private float distance;
	
	public bool saveme_on;
	public bool pause;
	public bool stopsections;
	
	public GameObject InGameGUI;
	public GameObject saveme_panel;
	public GameObject pause_panel;
	
	public int plays_before_rate = 5;
	
	void Awake()
	{
		Reference = this;
		move_speed = current_speed;
	}
	
	/// <summary>
	/// Runs after Gui_load_data has loaded the saved data and In_Game_And_Pause has started.
	/// </summary>
	void Start()
	{
		if(!retry && !PersistantGameData.RatedApp && PersistantGameData.NumberOfPlays_forrate >= plays_before_rate)
		{
			In_Game_And_Pause.Reference.rate_message.SetActive(true);
		}
	}
	
	void Update()
	{
		// The distance keeps its fraction here, so nothing is lost between frames.
		if(CameraMove.Reference.CameraState == CamState.stopped && !stopsections)
		{
			distance += move_speed * Time.deltaTime * dis_multi;
			PersistantGameData.Reference.DistanceCurrentGame = (int)distance;
			
			if(dis_multi < 6 && distance >= multi_step * dis_multi)
			{
				dis_multi++;
				In_Game_And_Pause.Reference.StartCoroutine("Multi_scale_up");
			}
		}
		
		if(saveme_on)
		{
			stopsections = true;
			CharacterMovement.Reference.controllable = false;
			In_Game_And_Pause.Reference.Same_Me_Count_Down();
		}
		saveme_panel.SetActive(saveme_on);
		pause_panel.SetActive(pause);
		
		if(Input.GetKeyDown("escape") && CameraMove.Reference.CameraState == CamState.menu)
		{
			In_Game_And_Pause.Reference.quite_message.SetActive(true);
		}
	}
}
