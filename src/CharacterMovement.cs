/*
 * Drives the player: it turns touches into movement within a clamped box, turns double taps into a
 * shield, and sets PlayerState, which PlayerAnimation and Player_Health read every frame. Start
 * takes one of two paths. On retry, Start_Retry parents the player to the main camera at once.
 * Otherwise it begins the opening sequence, where MenuJump plays a timed kick scene and then calls
 * JoinCamera to attach the player and hand control to the tutorial or the player. Until
 * controllable is set, Update skips input but still pins the shadow, turns the body and runs the
 * hit-recovery timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterMovement : MonoBehaviour 
{
	public GameObject santa;
	public Tutorial tutorial_script;
	public bool controllable;
	
	private Vector3 curScreenSpace;
    private Vector3 curPosition;

	private Vector3 newPosition = Vector3.zero;
	private Vector3 localPos = Vector3.zero;
	private Vector3 Velocity = Vector3.zero;
	
	/// <summary>
	/// Static copy of the defective_alive clip time, written by PlayerAnimation each frame while in
	/// that state.
	/// </summary>
	public static float defective_alive_time;
	/// <summary>
	/// Window in seconds after a first tap during which a second tap starts the shield.
	/// </summary>
	public float doubleTapAllowTime = 0.5f;
	/// <summary>
	/// SmoothDamp smooth time for drag movement: 0 snaps straight to the target, and Player_Health
	/// raises it to 0.05 while the web is active to make movement lag.
	/// </summary>
	public float touch_delay = 0.0f;
	/// <summary>
	/// Counts down from doubleTapAllowTime after a first tap; a new tap while it is above zero
	/// counts as the second tap.
	/// </summary>
	public float taptimer = 0.0f;
	
	public PState PlayerState = PState.run;
	public static CharacterMovement Reference;
	public bool movingUp = false;
	public float rotsmooth = 0.0f;
	

	public float xx, yup, ydown;
	public Touch firstfinger;
	public Touch secondfinger;
	public bool more_than_two_fingers = false;

	public GameObject eyes;
	
	/// <summary>
	/// Grows only while hitted, scaled by move speed, and is reset to zero in every other state.
	/// </summary>
	public float recorver_time = 0.0f;
	
	public MeshRenderer shieldObj;
	
	public GameObject kick_spark;
	public ParticleSystem[] sparks;
	public GameObject shadow;
	public bool playrunsounds;
	
	
	

	void Start() 
	{
		Reference = this;
		
		// System_manager.retry selects the skip-intro path; otherwise the character starts
		// closed-eyed in defective_mode for the opening scene.
		if(System_manager.retry){PlayerState = PState.retry;}
		else {PlayerState = PState.defective_mode;	}
		
		if(PlayerState == PState.defective_mode){eyes.animation.Play("eyes_closed_tony");}
		
		if(PlayerState == PState.retry){Start_Retry();}
		
		// The fixed bound of 2 requires sparks to hold at least two entries.
		for (int i = 0; i < 2; i++)
		{
			sparks[i].Stop();
		}
	}
	
	
	

	
	void Update () 
	{	
		// Pins the shadow to a fixed height every frame and keeps its x and z, so it stays on the
		// floor however high the player flies.
		shadow.transform.position = new Vector3(shadow.transform.position.x, -15.5902f, shadow.transform.position.z);
		
		if(PlayerState == PState.extreme)
		{
			// In extreme mode input is ignored, and the player eases to local (0,0,54) under its
			// parent over about 0.3 s, sharing Velocity with the drag SmoothDamp.
			this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition, new Vector3(0,0,54), ref Velocity, 0.3f);
		}
		
		//.............Is possible to Control and is not in Extreme Mode.....................//
		if(controllable && PlayerState != PState.extreme)
		{
			
			
			//.................Touch Check..............//
			if(Input.touchCount > 0)
			{
				firstfinger = Input.GetTouch(0);
				
				if(firstfinger.phase == TouchPhase.Began)
				{
					//................Shield Trigger..............//
					if((PersistantGameData.ShieldAmount > 0 && !shieldObj.enabled && !Tutorial.Reference.first_tut) || Tutorial.Reference.sec_tut)
					{
						// Example: a tap at t=0 sets taptimer to 0.5; a tap at t=0.3 finds about
						// 0.2 left and fires the shield.
						if(taptimer > 0)
						{
							if (!Tutorial.Reference.sec_tut)
							{
								// The item is spent and saved at once, before the shield coroutine
								// has finished.
								PersistantGameData.ShieldAmount--;
								StartCoroutine(UseShield());
								PersistantGameData.SaveItems();
							}
							else
							{
								// In the tutorial the shield is shown for free and the tutorial is
								// told the tap passed.
								Tutorial.Reference.StartCoroutine("Pass_tap");
								StartCoroutine(UseShield());
							}
						}
						else
						{
							taptimer = doubleTapAllowTime;
						}
					
					}
				}
			}
			
			
			// Runs every controllable frame, touch or not, and clamps at zero so the next tap arms
			// again.
			if(taptimer > 0)
			{
				taptimer -= Time.deltaTime;
			}
			else
			{
				taptimer = 0;
			}
			
			
			//..............Swipe detection.................//
			if((Input.touchCount > 0 && firstfinger.phase == TouchPhase.Moved) || (Input.touchCount > 0 && firstfinger.phase == TouchPhase.Stationary))
			{
				
				// While hitted, a drag still moves the player but leaves the state and movingUp as
				// they are.
				if(PlayerState != PState.hitted)
				{
					// The dead zone is ±0.1; a nonzero delta inside it leaves the previous state,
					// and only an exact zero, such as a still finger, gives run_shoot.
					if(firstfinger.deltaPosition.x > 0.1)
					{
						PlayerState = PState.run_shoot_R;
					}
					if(firstfinger.deltaPosition.x < -0.1)
					{
						PlayerState = PState.run_shoot_L;
					}
					if(firstfinger.deltaPosition.x == 0)
					{
						PlayerState = PState.run_shoot;
					}
					
					// PlayerAnimation reads movingUp to choose the long thruster flame.
					if(firstfinger.deltaPosition.y > 0.1)
					{
						movingUp = true;
					}
					else
					{
						movingUp = false;
					}
				}
				
				
				//..............Smoothly Move Player Camera (Control by Mouse/Finger drag)..........................//
				float new_X = Mathf.Clamp(this.transform.position.x + (Input.GetTouch(0).deltaPosition.x * PersistantGameData.Sensitivity/10), -24f, 24f);
				// The target adds the finger delta times Sensitivity/10 and is clamped, with x in
				// [-24, 24] and y in a fixed band; e.g. Sensitivity 5 and delta x 4 moves the
				// target x by 2.
				float new_Y = Mathf.Clamp(this.transform.position.y + (Input.GetTouch(0).deltaPosition.y * PersistantGameData.Sensitivity/10), -9.944176f, 9.706843f);

				// During the second tutorial stage a drag changes the pose but not the position.
				if (!Tutorial.Reference.sec_tut)
				{
					newPosition = new Vector3(new_X, new_Y, this.transform.position.z);
					transform.position = Vector3.SmoothDamp(transform.position, newPosition, ref Velocity, touch_delay);
				}
				 
				
				
			}
			
			
			
			
			//................Check is the Finger is just stay on the screen or leaved the screen..............//
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					// The state returns to run only when the lifted finger was the sole touch, so
					// a second finger still down keeps the shooting pose.
					if(Input.touchCount == 1 && PlayerState != PState.hitted)
					{
						PlayerState = PState.run;
					}
					
				}
			}
				
			
			
		}
		
		
		//.................ARPG Turning/C9-Like.................//
		rotsmooth = System_manager.Reference.move_speed/60.0f + 0.2f;
		
		// Steering only happens while the camera is stopped: the body yaws toward 0, 4.4 or 355.6
		// degrees by section type, and rotsmooth grows with speed (move_speed 60 gives 1.2).
		if(CameraMove.Reference.CameraState == CamState.stopped)
		{
			if(SectionSpawn.current_type == SectionType.stright)
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,0,0), rotsmooth * Time.deltaTime);
			}
			else if (SectionSpawn.current_type == SectionType.left)
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,4.4f,0), rotsmooth * Time.deltaTime);
			}
			else if (SectionSpawn.current_type == SectionType.right)
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,355.6f,0), rotsmooth * Time.deltaTime);
			}
		}

		
		//..................Recover from the Hitted state..................//
		if(PlayerState == PState.hitted)
		{
			// Recovery takes 0.8 scaled seconds: at move_speed 60 that is 0.8 s, at 120 it is 0.4
			// s.
			recorver_time += Time.deltaTime * System_manager.Reference.move_speed/60.0f;
			if(recorver_time >= 0.8)
			{
				PlayerState = PState.run;
			}
		}
		else
		{
			recorver_time = 0.0f;
		}
		
	}
	
	
	
	//..............Sound to be trigger in Animation..............//
	public void MenuDefectiveMode()
	{
		animation.Play("defective_sound");
	}

	
	/// <summary>
	/// Opening scene run as a coroutine, totalling about 6.3 s of waits before JoinCamera. Setting
	/// defective_alive makes PlayerAnimation switch to that clip.
	/// </summary>
	public IEnumerator MenuJump()
	{
		animation.Stop();
		santa.animation.Play("santa_crazy_pressing");
		Camera.main.animation.Play("Jump_Camera");
		PlayerAnimation.Reference.stop = true;
		eyes.animation.CrossFade("eyes_open_tony");
		PlayerState = PState.defective_alive;
			
		PlayerAnimation.Reference.stop = false;
			
		yield return new WaitForSeconds(2.02f);
			
		animation.Play("Opening_Jump");
		santa.animation.Play("santa_kicked");
		kick_spark.SetActive(true);
		kick_spark.transform.position = santa.transform.position;
		
		for(int i = 0; i < 2; i++)
		{
			sparks[i].Play();
		}
		Music_SFX.Reference.MenuSound(8,false);
		yield return new WaitForSeconds(0.05f);
		// Sends santa off-screen to a fixed point over 1 s with a tween.
		TweenPosition.Begin(santa, 1f, new Vector3(2.467225f,556f,10f));
		yield return new WaitForSeconds(1f);
		kick_spark.SetActive(false);
		Music_SFX.Reference.MenuSound(11,false);
		Music_SFX.Reference.PlayBGM();
		
		yield return new WaitForSeconds(1.95f);
		
		PlayerState = PState.run;
		
		yield return new WaitForSeconds(1.3f);
		
		JoinCamera();
	}
	
	
	//................This will attach the player to the main Camera game object (gear to face)................//
	public void JoinCamera()
	{
		// Stops the opening clip and parents the player to the camera at a fixed local offset, so
		// later moves and localPosition are relative to the camera.
		animation.Stop();
		transform.parent = Camera.main.transform;
		transform.localPosition = new Vector3(0,-7.085551f,54);
		CameraMove.Reference.CameraState = CamState.instatic;
		
		// With the tutorial on, controllable is left unchanged here and the tutorial script runs
		// instead.
		if(PersistantGameData.TutorialStatus == true)
		{
			tutorial_script.StartCoroutine("Start_tut");
		}
		else
		{
			tutorial_script.enabled = false;
			controllable = true;
		}
		
	}
	
	/// <summary>
	/// Skips the opening scene and sets the camera pose itself, so it does not depend on the
	/// camera's earlier path.
	/// </summary>
	public void Start_Retry()
	{
		PlayerState = PState.run;
		
		Camera.main.transform.position = new Vector3(0,6.2f,-178.1117f);
		Camera.main.transform.eulerAngles = new Vector3(10.05f, 0, 0);
		transform.parent = Camera.main.transform;
		transform.localPosition = new Vector3(0,-7.085551f,54);
		CameraMove.Reference.CameraState = CamState.instatic;
		Music_SFX.Reference.PlayBGM();
		controllable = true;
	}
	
	/// <summary>
	/// The shield lasts ShieldDuration × 2.5 seconds. shieldObj.enabled also serves as the flag
	/// Update checks, so no second shield starts while one is showing (outside the second tutorial
	/// stage).
	/// </summary>
	public IEnumerator UseShield()
	{
		Music_SFX.Reference.PlayerSound(4,false);
		shieldObj.animation.Play("shield_spin");
		shieldObj.enabled = true;
		Player_Health.Reference.hittable = false;
		yield return new WaitForSeconds(PersistantGameData.ShieldDuration * 2.5f);
		shieldObj.enabled = false;
		shieldObj.animation.Stop();
		Player_Health.Reference.hittable = true;
	}
	
	/// <summary>
	/// Like the other sound hooks below, it only forwards to Music_SFX.MenuSound with a fixed index
	/// and no loop.
	/// </summary>
	public void Defective_sound()
	{
		Music_SFX.Reference.MenuSound(5,false);
	}
	
	public void Santa_Button_sound()
	{
		Music_SFX.Reference.MenuSound(4,false);
	}
	
	public void Burn_sound()
	{
		Music_SFX.Reference.MenuSound(7,false);
	}
	
	public void green_light_sound()
	{
		Music_SFX.Reference.MenuSound(6,false);
	}
	
}
