/*
 * Runs the title menu: a conveyor animation drives a four-state start screen, and taps are raycast
 * against menu objects. Tapping the start screen during its escapable window stops the conveyor,
 * switches to the warning animation and starts the character's jump. Tapping any other menu object
 * before that plays a camera zoom and then loads its scene. menu_state follows the conveyor's
 * playback time each frame until escape is set.
 */
using UnityEngine;
using System.Collections;

public class TitleScreen : MonoBehaviour 
{
	public GameObject Start_section;// start all the sections we have

	public Transform start_screen;//////start Menu section/////
	public MeshRenderer start_screen_mesh_render;
	public Texture[] start_screen_textures;
	
	
		
	
	
	
	
	public Transform score_screen;///////////////go to the circuit shop
	
	public Transform option_screen;//////////go to the options section

    public Transform stats_screen;
	
	public Transform upgrade_screen;//////////go to upgrade menu
	
	public Transform ink_logo;//send to the credits section
	public Transform friend_plate;//send to the friends section
	
	
   
	
	public menu_sta menu_state;
	
	public CameraMove cam_script;// get the camerascript

	void Start () 
	{
		// Menu music is menu source 0, looped, and plays only when the camera starts in the menu
		// state.
		if(cam_script.CameraState == CamState.menu)
		{
			Music_SFX.Reference.MenuSound(0,true);////start the menubgm
		}
		
		menu_state = menu_sta.recycle;
		// Default wrap mode defers to the clip's own setting.
		Start_section.animation["coveyor_time"].wrapMode = WrapMode.Default;
	}
	

	
	void Update () 
	{
        
		if(Start_section.animation.IsPlaying("coveyor_time"))
		{
			// Time windows: 0 to 0.79 s is recycle, 0.80 to 3.79 s is can_esc, and from 3.80 s is
			// incinerate; a time between windows, such as 0.795, keeps the previous state.
			if(Start_section.animation["coveyor_time"].time >=0 && Start_section.animation["coveyor_time"].time <= 0.79)
			{
				
				
				menu_state = menu_sta.recycle;
			}
			
			if(Start_section.animation["coveyor_time"].time >=0.80 && Start_section.animation["coveyor_time"].time <= 3.79)
			{
				menu_state = menu_sta.can_esc;
			}
			
			
			if(Start_section.animation["coveyor_time"].time >=3.80)
			{
				
				menu_state = menu_sta.incinerate;
			}
		}
		
/////////////////////////////////////////////////////////////////////
		if(menu_state != menu_sta.escape)
		{
			// Play is called every frame, keeping the conveyor running; once escaped, only the
			// warning animation is requested.
			Start_section.animation.Play("coveyor_time");
		}
		else
		{
			Start_section.animation.Play("warning");
		}

/////////////////////////////////////////////////////////////////////
		
	
		
		switch(menu_state)
		{
			case menu_sta.recycle:
				start_screen_mesh_render.material.mainTexture = start_screen_textures[0];
				break;
			case menu_sta.can_esc:
				start_screen_mesh_render.material.mainTexture = start_screen_textures[1];
				break;
			case menu_sta.incinerate:
				start_screen_mesh_render.material.mainTexture = start_screen_textures[2];
				break;
			case menu_sta.escape:
				start_screen_mesh_render.material.mainTexture = start_screen_textures[3];
				break;
		}
		
///////////////////////////////////////////////////////////////////
		if(Input.GetMouseButtonDown(0))
		{
            
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
//////////////////////////////////////////////////////////////////////////////////////////////
			if(!In_Game_And_Pause.Reference.rate_message.activeSelf && Physics.Raycast (ray, out hit))
			{
				// Example: a tap at conveyor time 2.0 s falls in can_esc and starts play; the same
				// tap at 0.5 s does nothing.
				if(hit.collider.transform == start_screen && menu_state == menu_sta.can_esc)
				{
					Start_section.animation.Stop("coveyor_time");
                    Music_SFX.Reference.MenuSound(3,false);
					menu_state = menu_sta.escape;
					// MenuJump is started on the character's MonoBehaviour so it runs there, and
					// the analytics log happens only when its instance exists.
					CharacterMovement.Reference.StartCoroutine("MenuJump");
					
					
					
					
					
						if(GoogleAnalytics.instance)
						{
							GoogleAnalytics.instance.StartCoroutine("LogScreen","Start Play");
						}
				}
			
				
				
				// Checked after the start tap may have set escape, so once play begins no other
				// menu object responds.
				if(menu_state != menu_sta.escape)
				{
					if(hit.collider.transform == score_screen)
					{
						// Coroutines are started by name, so each string must match a method below
						// exactly.
						StartCoroutine("To_buy");
					}
					
					if(hit.collider.transform == option_screen)
					{
						StartCoroutine("To_option");
					}

                    if (hit.collider.transform == stats_screen)
                    {
                        StartCoroutine("To_stats");
                    }

                    if (hit.collider.transform == upgrade_screen)
                    {
                        StartCoroutine("To_upgrade");
                    }

                    if (hit.collider.transform == ink_logo)
                    {
                        StartCoroutine("to_credit");
                    }

                    if (hit.collider.transform == friend_plate)
                    {
                        StartCoroutine("To_friend");
                    }
				}
			}
		//////////////////////////////////////////////////////////////////////////////
		
		}
	}
	
    /// <summary>
    /// Each transition plays a camera zoom, waits the clip's length, then loads the named scene.
    /// </summary>
    IEnumerator To_stats()
    {
        Camera.main.animation.Play("zoom_to_stats");
        yield return new WaitForSeconds(Camera.main.animation["zoom_to_stats"].length);
        Application.LoadLevel("stats");
    }
	IEnumerator To_friend()
	{
		Camera.main.animation.Play("zoom_to_friend");
		yield return new WaitForSeconds(Camera.main.animation["zoom_to_friend"].length);
		Application.LoadLevel("facebook");
	}

    IEnumerator to_credit()
    {
        Camera.main.animation.Play("zoom_to_credit");
        yield return new WaitForSeconds(Camera.main.animation["zoom_to_credit"].length);
        Application.LoadLevel("credit");
    }
	
	
	
	IEnumerator To_option()
	{
		Camera.main.animation.Play("zoom_to_option");
		yield return new WaitForSeconds(Camera.main.animation["zoom_to_option"].length);
		Application.LoadLevel("option");
	}
	
   IEnumerator To_upgrade()
   {
       Camera.main.animation.Play("zoom_to_upgrade");
       yield return new WaitForSeconds(Camera.main.animation["zoom_to_upgrade"].length);
       Application.LoadLevel("upgrade");
   }
	
	IEnumerator To_buy()
	{
		Camera.main.animation.Play("zoom_to_buy");
		yield return new WaitForSeconds(Camera.main.animation["zoom_to_buy"].length);
		Application.LoadLevel("buy_circuits");

	}
	
}
