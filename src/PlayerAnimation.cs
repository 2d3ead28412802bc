/*
 * Chooses the player's clip, muzzle flash, thruster and exhaust effects each frame from
 * CharacterMovement.PlayerState, CheckGround, CameraMove and the active power-up; it never assigns
 * PlayerState. It also declares PState, the state enum shared by the other scripts. Clip speed
 * follows move speed, firing needs the mouse button held for 0.3 s, and setting stop halts all
 * animation and skips the rest of Update.
 */
using UnityEngine;

public enum PState{run, run_shoot, run_shoot_L, run_shoot_R, defective_mode, defective_alive, hitted, retry, extreme}

public class PlayerAnimation : MonoBehaviour 
{
	public static PlayerAnimation Reference;
	
	/// <summary>
	/// Set each frame to move_speed/100 clamped to [1, 3]; e.g. 150 gives 1.5 and 80 gives 1.
	/// </summary>
	public float animation_speed = 1f;
	public GameObject muzzle_flash_R;
	public GameObject muzzle_flash_L;
	public GameObject[] thrusters;
	public GameObject[] exhaust;
	
	public float button_hold_time = 0.0f;
	public bool shooting_bullet = false;
	public bool stop = false;
	
	private bool playshootsound = false;
	
	void Start () 
	{
		Reference = this;
		
		// The four run clips loop so CrossFade can hold them; the hover start plays once.
		animation["run_tony"].wrapMode = WrapMode.Loop;
		animation["run_shoot_tony"].wrapMode = WrapMode.Loop;
		animation["run_shoot_L_tony"].wrapMode = WrapMode.Loop;
		animation["run_shoot_R_tony"].wrapMode = WrapMode.Loop;
		animation["hover_start_tony"].wrapMode = WrapMode.Once;
		
	}
	
	
	void Update () 
	{
		if(stop)
		{
			animation.Stop();
			return;
		}
		//................Animation Speed Scale with Move Speed and Limit..............//
		animation_speed = Mathf.Clamp(System_manager.Reference.move_speed/100.0f , 1.0f, 3.0f);
		
		// Applied to every clip state, so clips crossfaded later also run at the scaled speed.
		foreach (AnimationState state in animation)
		{
    		state.speed = animation_speed;
		}
		
		
		//..................Shooting Logic..............//
		if(Input.GetMouseButton(0) && CharacterMovement.Reference.PlayerState != PState.hitted && CharacterMovement.Reference.controllable && 
		Player_Power_Up.Reference.Current_PU != PPU_info.extreme)
		{
			// The hold time builds while firing is allowed; any release, hit, loss of control or
			// extreme mode resets it and turns the flash off.
			button_hold_time += Time.deltaTime;
			
			if(button_hold_time >= 0.3)
			{
				MuzzleOn();
			}
		}
		else
		{
			button_hold_time = 0.0f;
			MuzzleOff();
		}
		
		
		//...............Trigger Thruster if Hitted Or Hover.............//
		if(CharacterMovement.Reference.PlayerState == PState.hitted || (!CheckGround.Reference.isgrounded && CameraMove.Reference.CameraState != CamState.stopped))
		{
			// Flames show while hitted, or while airborne and the camera is not stopped.
			ThrusOn();
			ExhaustOn();
		}
		else
		{
			ThrusOff();
			ExhaustOff();
		}
		
		// retry and extreme have no case here, so the current clip keeps playing in those states.
		switch(CharacterMovement.Reference.PlayerState)
		{
			//........Defective Mode.......//
			
			
			case PState.defective_mode:
				animation.Play("defective_mode");
				CharacterMovement.Reference.MenuDefectiveMode();
				break;
				
			case PState.defective_alive:
				animation.Play("defective_alive");
				// Shares the clip's current time through the static field on CharacterMovement.
				CharacterMovement.defective_alive_time = animation["defective_alive"].time;
				break;
			
			
			
			//.........Normal...........//
		
			
			case PState.run:
				
				//..............Static Mode.......//
				if(CameraMove.Reference.CameraState == CamState.stopped)
				{
					// With the camera stopped the run clip plays even when airborne.
					animation.CrossFade("run_tony", 0.2f);
				}
				
				//.....Other than Static Mode......//
				else
				{
					if(CheckGround.Reference.isgrounded)
					{
						animation.CrossFade("run_tony", 0.2f);
					}
					else
					{
						if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
						{
							animation.CrossFade ("hover_dual_shoot_tony", 0.2f);
						}
						else
						{
							animation.CrossFade("hover_onehanded_tony", 0.2f);	
						}
					}
					
				}
				
				break;
				
				
				
			case PState.run_shoot:
				
				// These crossfades use CrossFade's default fade length, unlike the 0.2 s fades in
				// the run case.
				if(CheckGround.Reference.isgrounded)
				{
					if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
					{
						animation.CrossFade("run_dual_shoot_tony");
					}
					else
					{
						animation.CrossFade ("run_shoot_tony");
					}
				}
				else
				{
					if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
					{
						animation.CrossFade("hover_dual_shoot_tony");	
					}
					else
					{
						animation.CrossFade("hover_onehanded_tony");	
					}
				}
				break;
				
				
			// Same grounded, hover and dual-gun split as run_shoot, with the left-facing clips.
			case PState.run_shoot_L:
			
				if(CheckGround.Reference.isgrounded)
				{
					if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
					{
						animation.CrossFade("run_dual_shoot_L_tony");
					}
					else
					{
						animation.CrossFade("run_shoot_L_tony");	
					}
				}
				else
				{
					if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
					{
						animation.CrossFade("hover_dual_shoot_L_tony");
					}
					else
					{
						animation.CrossFade("hover_onehanded_L_tony");	
					}
				}
				break;
				
				
			// Mirror of the left case with the right-facing clips.
			case PState.run_shoot_R:
			
				if(CheckGround.Reference.isgrounded)
				{
					if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
					{
						animation.CrossFade("run_dual_shoot_R_tony");	
					}
					else
					{
						animation.CrossFade("run_shoot_R_tony");	
					}
				}
				else
				{
					if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
					{
						animation.CrossFade("hover_dual_shoot_R_tony");	
					}
					else
					{
						animation.CrossFade("hover_onehanded_R_tony");
					}				
				}
				break;
			
			
			
			case PState.hitted:
				animation.CrossFade("hover_damaged_tony");
				break;
				

				
		}
	}
	
	//.................Muzzle Flash..........//
	void MuzzleOn()
	{
		// The right flash always shows; the left one only with dual guns.
		muzzle_flash_R.SetActive(true);
		
		if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
		{
			muzzle_flash_L.SetActive(true);
		}
		else
		{
			muzzle_flash_L.SetActive(false);
		}
		
		shooting_bullet = true;
		// playshootsound makes the looped shot sound start once per hold, not every frame.
		if(!playshootsound){Music_SFX.Reference.PlayerSound(9,true);playshootsound = true;}
	}
	
	void MuzzleOff()
	{
		muzzle_flash_R.SetActive(false);
		muzzle_flash_L.SetActive(false);
		shooting_bullet = false;
		// Runs every frame the button is not held, so the sound stop and flag reset repeat
		// harmlessly.
		Music_SFX.Reference.StopPSound(9);
		playshootsound = false;
	}
	
	
	//.................Thruster(Flame) On/Off................//
	void ThrusOn()
	{
		for(int i = 0; i < thrusters.Length; i++)
		{
			thrusters[i].SetActive(true);
			if(CharacterMovement.Reference.movingUp)
			{
				// A long flame while the finger moves up, a short one otherwise.
				thrusters[i].animation.CrossFade("long_thruster");
			}
			else
			{
				thrusters[i].animation.CrossFade("short_thruster");
			}
		}
	}
	
	void ThrusOff()
	{
		for(int i=0; i < thrusters.Length; i++)
		{
			thrusters[i].SetActive(false);
		}
	}
	
	
	//..............Exhaust (Flame) On/Off...................//
	void ExhaustOn()
	{
		for(int i = 0; i < exhaust.Length; i++)
		{
			exhaust[i].SetActive(true);
			
			switch(CharacterMovement.Reference.PlayerState)
			{
				// The exhaust clip is named for the side opposite the shoot state: L uses
				// exhaust_right and R uses exhaust_left.
				case PState.run_shoot_L:
					exhaust[i].animation.CrossFade("exhaust_right");
					break;
				
				
				case PState.run_shoot_R:
					exhaust[i].animation.CrossFade("exhaust_left");
					break;
				
				
				default:
					exhaust[i].animation.CrossFade("exhaust_straight");
					break;

			}
		}
	}
	
	void ExhaustOff()
	{
		for(int i = 0; i < exhaust.Length; i++)
		{
			exhaust[i].SetActive(false);
		}
	}
	
}
