/*
 * Holds the active power-up and its countdown. GetAPowerUp starts one by index, Update plays its
 * effect and returns to none when pu_timer runs out, and ExtremeBlast runs extreme mode as one
 * timed coroutine. Timed power-ups last their stored duration × 2.5 seconds. Extreme is not ended
 * by the timer: the coroutine blocks control and damage, sets move_speed to 170 and restores
 * current_speed at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player_Power_Up : MonoBehaviour {

	public static Player_Power_Up Reference;
	/// <summary>
	/// Filled in Start from the renderers on extreme_effect's direct children; switched on and off
	/// by ExtremeBlast.
	/// </summary>
	private List<MeshRenderer> extreme_child = new List<MeshRenderer>();
	public PPU_info Current_PU = PPU_info.none;
	public float pu_timer = 0.0f;
	public MeshRenderer magnet_effect;
	public GameObject extreme_effect;
	public GameObject[] spark_particle;
	public bool killall = false;
	void Start () 
	{
		Reference = this;
		
		foreach (Transform t in extreme_effect.transform)
		{
			extreme_child.Add(t.GetComponent<MeshRenderer>());
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(Current_PU)
		{
			case PPU_info.dual_gun:
				//Do Nothing
				break;
		
			case PPU_info.magnet:
				magnet_effect.enabled = true;
				magnet_effect.gameObject.animation.Play("magnet_spin");
				break;
			
			case PPU_info.multiplier:
				//Do Nothing
				break;
			
			case PPU_info.extreme:
				if(killall)
				{
					// While killall is set, every enemy in use is zeroed each frame.
					for(int i = 0; i < EnemySpawn.Reference.numOfe; ++i)
					{
						if(EnemySpawn.Reference.pool_enemy_script[i].enemystate == es.inuse)
						{
							EnemySpawn.Reference.pool_enemy_script[i].health = 0;
						}
					}
				}
				System_manager.Reference.temp_current_kill = 5;
				break;
			
		}
		
		// Hides the magnet ring in every other power-up state.
		if(Current_PU != PPU_info.magnet){magnet_effect.enabled = false;}
		
		
		if(pu_timer <= 0)
		{
			// When the multiplier ends, circuits are switched back from the red look set on
			// pickup.
			if(Current_PU == PPU_info.multiplier){Circuit_Spawn.Reference.Green_Circuit();}
			if(Current_PU != PPU_info.extreme){Current_PU = PPU_info.none;}
			pu_timer = 0;
		}
		else
		{
			pu_timer -= Time.deltaTime;
		}
	}
	
	
	
	public IEnumerator ExtremeBlast()
	{	
		Music_SFX.Reference.PlayerSound(2,true);
		Player_Health.Reference.hittable = false;
		CharacterMovement.Reference.controllable = false;
		CharacterMovement.Reference.PlayerState = PState.extreme;
		transform.FindChild("T1ony_V3_bindpose_2").animation.Play("extreme_blast_charge");
		// The wait scales with speed: a 1 s charge clip at move_speed 120 waits 0.5 s.
		yield return new WaitForSeconds(transform.FindChild("T1ony_V3_bindpose_2").animation["extreme_blast_charge"].length * (60f/System_manager.Reference.move_speed));
		Current_PU = PPU_info.extreme;
		transform.FindChild("T1ony_V3_bindpose_2").animation.Play("extreme_blast_loop");
		killall = true;
		extreme_effect.animation.Play("extreme_move");
		
		foreach(MeshRenderer mr in extreme_child)
		{
			mr.enabled = true;
		}
		
		// move_speed is forced to 170 for the blast and then set to current_speed, not to the
		// speed before the blast.
		System_manager.Reference.move_speed = 170;
		yield return new WaitForSeconds(PersistantGameData.ExtremeDuration * 2.5f);
		System_manager.Reference.move_speed = System_manager.Reference.current_speed;
		foreach(MeshRenderer mr in extreme_child)
		{
			mr.enabled = false;
		}
		extreme_effect.animation.Stop();
		killall = false;
		Music_SFX.Reference.StopPSound(2);
		Current_PU = PPU_info.none;
		CharacterMovement.Reference.PlayerState = PState.run;
		CharacterMovement.Reference.controllable = true;
		Player_Health.Reference.hittable = true;
	}
	
	
	
	
	
	public void GetAPowerUp(int x)
	{
		Music_SFX.Reference.PlayerSound(3,false);
		// Index 0 gives dual guns, 1 the magnet, 2 the multiplier, 3 extreme and 4 one health; any
		// other index only plays the pickup sound.
		switch(x)
		{
			case 0:
				StartCoroutine(PlaySpark(0,1));
				
				Current_PU = PPU_info.dual_gun;
				
				int z;
				// Finds the first bullet in use. The loop has no upper bound, so one such
				// bullet must exist.
				for(z = 0; Shoot_Bullet.Reference.bulletstate[z] != Thisbulletstate.inuse; z++)
				{
					//Do Nothing
				}
				
				// Stores the first in-use bullet slot as Shoot_Bullet's current index.
				Shoot_Bullet.Reference.current_Index = z;
				pu_timer = PersistantGameData.DualGunsDuration * 2.5f;
				Circuit_Spawn.Reference.Green_Circuit();
				
				break;
				
			case 1:
				
				StartCoroutine(PlaySpark(2,3));
				
				Current_PU = PPU_info.magnet;
				
				pu_timer = PersistantGameData.MagnetDuration * 2.5f;
				
				Circuit_Spawn.Reference.Green_Circuit();
				
				break;
				
			case 2:
				StartCoroutine(PlaySpark(4,5));
				Circuit_Spawn.Reference.Red_Circuit();
				
				Current_PU = PPU_info.multiplier;
				
				pu_timer = PersistantGameData.MultiplierDuration * 2.5f;
				
				break;
				
			case 3:
				StartCoroutine(PlaySpark(6,7));
				Circuit_Spawn.Reference.Green_Circuit();
				
				StartCoroutine("ExtremeBlast");
				
				break;
				
			case 4:
				StartCoroutine(PlaySpark(2,3));
				
				// Health is capped at 2.
				if(Player_Health.Reference.health != 2){Player_Health.Reference.health++;}
				break;
		}
	}
	
	/// <summary>
	/// Plays two spark particle systems together for 0.4 s, each power-up using its own pair.
	/// </summary>
	public IEnumerator PlaySpark(int i, int j)
	{
		spark_particle[i].particleSystem.Play();
		spark_particle[j].particleSystem.Play();
		yield return new WaitForSeconds(0.4f);
		spark_particle[i].particleSystem.Stop();
		spark_particle[j].particleSystem.Stop();
		
	}
	
}
