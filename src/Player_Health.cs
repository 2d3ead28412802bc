/*
 * Tracks health and hit effects. OnTriggerEnter reacts to tagged colliders, and Update redraws the
 * health icons, offers save-me at zero health and fades the web, ink and red damage overlays.
 * Damaging tags take one health, record a way_of_death code, set CharacterMovement's state to
 * hitted and shake the camera; CharacterMovement later returns it to run. Web and ink hits cost no
 * health, and circuit pickups are counted and pooled even while hitted or shielded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_Health : MonoBehaviour 
{
	public static Player_Health Reference;
	/// <summary>
	/// Matches the two icons in healths_gui; Update clamps negative values back to 0.
	/// </summary>
	public int health = 2; // 0 - 2
	public GameObject[] healths_gui;
	public bool hittable = true;
	
	public GameObject web_obj;
	public float web_count = 0;
	public float ink_count = 0;
	
	public GameObject web_spark_particle;
	
	public UITexture red_damage_screen; 	// for a direct hit only
	public UITexture web_over_screen;
	public UITexture ink_screen_outer;
	
	public UITexture ink_group;
	public UIAnchor ink_group_anchor;

	/// <summary>
	/// Each reset flag makes that effect's teardown run once after it ends, until a new hit clears
	/// the flag.
	/// </summary>
	private bool damage_reset;
	private bool ink_reset;
	private bool web_reset;
	/// <summary>
	/// Codes set by OnTriggerEnter: fan 0, charger_bullet 1, flame 2, mine 3, obstacle 4, slime 5.
	/// </summary>
	public int way_of_death;
	
	void Start()
	{	
		Reference = this;
	}
	
	void Update()
	{
		switch(health)
		{
			case 0:
				healths_gui[0].SetActive(false);
				healths_gui[1].SetActive(false);
				break;
				
			case 1:
				healths_gui[0].SetActive(true);
				healths_gui[1].SetActive(false);
				break;
			
			case 2:
				healths_gui[0].SetActive(true);
				healths_gui[1].SetActive(true);
				break;
		}
		
		if(health <= 0)
		{
			health = 0;
			
			//.............Option to save yourself..........//
			if(CharacterMovement.Reference.PlayerState != PState.hitted && !System_manager.Reference.stopsections)
			{
				// At zero health save-me is offered only once the hit state is over and sections
				// are still spawning; any health above zero withdraws it.
				System_manager.Reference.saveme_on = true;
			}
		}
		else
		{
			System_manager.Reference.saveme_on = false;
		}

		//Special Effects
		if(web_count <= 0 && !web_reset)
		{
			// The spark plays only if the web was showing, on the first frame its count reaches
			// zero.
			if(web_obj.activeSelf)StartCoroutine(PlayWebSpark());
			CharacterMovement.Reference.touch_delay = 0;
			web_over_screen.gameObject.SetActive(false);
			web_obj.SetActive(false);
			web_count = 0;
			web_reset = true;
		}
		
		if(web_obj.activeSelf)
		{
			// It decays 0.6 per second, so Enable_Web(1) lasts about 1.67 s while the overlay
			// alpha fades from 1 at the same rate.
			web_count -= Time.deltaTime * 0.6f;
			web_over_screen.alpha -= Time.deltaTime * 0.6f;
		}
		
		if(ink_count <= 0)
		{
			if(!ink_reset)
			{
				ink_count = 0;
				ink_screen_outer.gameObject.SetActive(false);
				ink_group.gameObject.SetActive(false);
				ink_reset = true;
			}
		}
		else
		{
			// An ink count of 2 lasts about 3.3 s, but the overlays reach zero alpha after about
			// 1.67 s and the group drifts down 0.03 per second.
			ink_count -= Time.deltaTime * 0.6f;
			ink_screen_outer.alpha -= Time.deltaTime * 0.6f;
			ink_group.alpha -= Time.deltaTime * 0.6f;
			ink_group_anchor.relativeOffset.y -= Time.deltaTime * 0.03f;
		}
		
		
		if(CharacterMovement.Reference.PlayerState == PState.hitted)
		{
			// The red flash fades at 1 per second while hitted and is hidden once, when the hit
			// state ends.
			red_damage_screen.alpha -= Time.deltaTime;
		}
		else
		{
			if(!damage_reset)
			{
				red_damage_screen.gameObject.SetActive(false);
				damage_reset = true;	
			}
		}
		
		
	}
	
	void OnTriggerEnter(Collider other)
	{

		// Damage is ignored while already hitted, while shielded (hittable false) or in extreme
		// mode.
		if(CharacterMovement.Reference.PlayerState != PState.hitted && hittable && CharacterMovement.Reference.PlayerState != PState.extreme)
		{
			//.................Obstacles detection..................//
			switch(other.tag)
			{
				
				
				case "obstacle":
					way_of_death = 4;
					health--;
					CharacterMovement.Reference.PlayerState = PState.hitted;
					red_damage_screen.alpha= 1;
					red_damage_screen.gameObject.SetActive(true);
					damage_reset = false;
					StartCoroutine(PlayCameraShake());
					break;
					
					
				case "fan":
					way_of_death = 0;
					health--;
					CharacterMovement.Reference.PlayerState = PState.hitted;
					red_damage_screen.alpha= 1;
					red_damage_screen.gameObject.SetActive(true);
					damage_reset = false;
					StartCoroutine(PlayCameraShake());
					break;
					
					
				case "flame":
					way_of_death = 2;
					health--;
					CharacterMovement.Reference.PlayerState = PState.hitted;
					red_damage_screen.alpha= 1;
					red_damage_screen.gameObject.SetActive(true);
					damage_reset = false;
					StartCoroutine(PlayCameraShake());
					break;
					
					
				case "slime":
					way_of_death = 5;
					health--;
					Music_SFX.Reference.PlayerSound(5,false);
					CharacterMovement.Reference.PlayerState = PState.hitted;
					red_damage_screen.alpha= 1;
					red_damage_screen.gameObject.SetActive(true);
					damage_reset = false;
					// Slime also starts HitSlime on the Smally script.
					Smally.Reference.StartCoroutine("HitSlime");
					StartCoroutine(PlayCameraShake());
					break;
					
				
				case "charger_bullet":
					way_of_death = 1;
					health--;
					CharacterMovement.Reference.PlayerState = PState.hitted;
					red_damage_screen.alpha= 1;
					red_damage_screen.gameObject.SetActive(true);
					damage_reset = false;
					StartCoroutine(PlayCameraShake());
					break;

					
				case "spider_web":
					Music_SFX.Reference.EnemySound(8,false);
					Spider.HitWeb();
					// Web hits slow movement and cover the screen but take no health.
					Enable_Web(1f);
					web_over_screen.alpha = 1;
					web_over_screen.gameObject.SetActive(true);
					break;
				
				case "bobo_ink":
					
					Music_SFX.Reference.EnemySound(2,false);
					Bobobt.Reference.HitCloud();
					// Ink restarts its countdown, overlays and anchor offset on every hit.
					ink_count = 2;
					ink_screen_outer.alpha = 1;
					ink_screen_outer.gameObject.SetActive(true);
					ink_group.alpha = 1;
					ink_group.gameObject.SetActive(true);
					ink_group_anchor.relativeOffset.y = 0;
					ink_reset = false;
					break;
					
					
				case "mine":
					way_of_death = 3;
					health--;
					CharacterMovement.Reference.PlayerState = PState.hitted;
					red_damage_screen.alpha= 1;
					red_damage_screen.gameObject.SetActive(true);
					damage_reset = false;
					StartCoroutine(PlayCameraShake());
					break;
			}
		
		}
		
		
		
		
		
		
		//............Circuits(Digging Money) detection..............//
		switch (other.tag)
		{
			
			
			case "circuit":
				
				// Circuits give nothing during extreme and 2 with the multiplier, but each is
				// returned to the pool either way.
				if(Player_Power_Up.Reference.Current_PU != PPU_info.extreme)
				{
					Music_SFX.Reference.PlayerSound(0,false);
					if(Player_Power_Up.Reference.Current_PU == PPU_info.multiplier)
					{
						//............Digging money based on power up...............//
						PersistantGameData.Reference.CircuitAmountCurrentGame += 2;
					}
					else
					{
						PersistantGameData.Reference.CircuitAmountCurrentGame++;	
					}
				}
				
				
				Circuit_Spawn.Reference.SpendBackToPool(other.gameObject);
				break;
		}
		
	}
	
	void Enable_Web(float count)
	{
		web_obj.SetActive(true);
		// Movement lags while the web lasts; Update sets touch_delay back to 0 when web_count runs
		// out.
		CharacterMovement.Reference.touch_delay = 0.05f;
		web_count = count;
		web_reset = false;
	}
	
	public IEnumerator PlayWebSpark()
	{
		web_spark_particle.transform.position = this.transform.position;
		web_spark_particle.particleSystem.enableEmission = true;
		yield return new WaitForSeconds(0.4f);
		web_spark_particle.particleSystem.enableEmission = false;
	}

	
	/// <summary>
	/// Bumps the camera up one unit and back after 0.1 s, relative to wherever the camera is at
	/// each step.
	/// </summary>
	public IEnumerator PlayCameraShake()
	{
		
		Camera.main.transform.position = Camera.main.transform.position + new Vector3(0,1,0);
		yield return new WaitForSeconds(0.1f);
		Camera.main.transform.position = Camera.main.transform.position + new Vector3(0,-1,0);
	}
}
