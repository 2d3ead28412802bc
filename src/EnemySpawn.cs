/*
 * Places pooled enemies into three lanes of spawn points, one enemy per empty lane, with each pool
 * index tied to one role: index 2 is handled as the mine and index 5 as the cannon. Update also
 * turns the spawner toward the current section's heading while the camera is stopped. A spawn
 * happens only when okay_to_spawn is set and respawn_time has reached 3. Each placement marks the
 * lane, sets the enemy inuse, records its spawn_slot, clears back and zeroes the timer. The enemy
 * later gives its lane back through This_Slot_Is_Empty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One lane: six candidate points, plus a flag that is set on spawn and cleared when the enemy
/// returns.
/// </summary>
[System.Serializable]
public class ListContainer
{
	public GameObject[] points = new GameObject[6];
	public bool have_enemy = false;
}
public class EnemySpawn : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so any caller that runs before then finds it null.
	/// </summary>
	public static EnemySpawn Reference;
	
	/// <summary>
	/// Order matters: the code treats indices 0 to 4 as random picks, 2 as the mine and 5 as the
	/// cannon.
	/// </summary>
	public List<GameObject> enemy_pool = new List<GameObject>();
	/// <summary>
	/// Filled in Start in the same order as enemy_pool, so the same index reaches both.
	/// </summary>
	public List<Enemy> pool_enemy_script = new List<Enemy>();
	
	public ListContainer[] spawnpoints;
	
	//enemy count
	public int numOfe;
	
	//respawn values
	public float respawn_time;
	
	/// <summary>
	/// Set by EnemySpawnTrigger and by a cannon's death or timeout, and held false every frame a
	/// cannon is alive.
	/// </summary>
	public bool okay_to_spawn;
	
	//private
	private float rotsmooth;
	
	
	void Start()
	{
		Reference = this;
		
		numOfe = enemy_pool.Count;
		
		for(int i =0; i < numOfe; i++)
		{
			pool_enemy_script.Add(enemy_pool[i].GetComponent<Enemy>());
		}
	}
	
	void  Update()
	{
		// For example, a move_speed of 60 gives 1.2, so the turn closes 1.2 × deltaTime of the gap
		// each frame and turns faster at higher speeds.
		rotsmooth = System_manager.Reference.move_speed/60 + 0.2F;
		
		// The target yaw is 0, 4.4 or 355.6 (−4.4) degrees, matching a straight, left or right
		// section.
		if(CameraMove.Reference.CameraState == CamState.stopped)
		{
			if(SectionSpawn.current_type == SectionType.stright)
			{
				transform.rotation =  Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,0,0), rotsmooth  *Time.deltaTime);
			}
			else if(SectionSpawn.current_type == SectionType.left)
			{
				transform.rotation =  Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,4.4F,0), rotsmooth  *Time.deltaTime);
			}
			else if(SectionSpawn.current_type == SectionType.right)
			{
				transform.rotation =  Quaternion.Lerp(transform.rotation, Quaternion.Euler(0,355.6F,0), rotsmooth  *Time.deltaTime);
			}
			
		}
		
		
		//if okay to spawn and its time to spawn
		if(okay_to_spawn == true && respawn_time >= 3.0f)
		{
			// After 10 kills, with all three lanes empty and the player not in extreme, the cannon
			// takes lane 0 and the kill count restarts at zero.
			if(System_manager.Reference.temp_current_kill >= 10 && spawnpoints[0].have_enemy == false && spawnpoints[1].have_enemy == false && spawnpoints[2].have_enemy == false && CharacterMovement.Reference.PlayerState != PState.extreme)
			{
				enemy_pool[5].gameObject.SetActive(true);
				enemy_pool[5].transform.position = spawnpoints[0].points[1].transform.position;
				enemy_pool[5].transform.parent = spawnpoints[0].points[1].transform;
				spawnpoints[0].have_enemy = true;
				pool_enemy_script[5].spawn_slot = 0;
				pool_enemy_script[5].back = false;
				
				Music_SFX.Reference.EnemySound(0);
				
				System_manager.Reference.temp_current_kill = 0;
				
				respawn_time = 0f;
				
				pool_enemy_script[5].enemystate = es.inuse;	
			
			}
			else
			{
				// Lanes are checked in order 0 to 2, and only the first empty one is filled each
				// time.
				for(int b = 0; b < 3; b++)
				{
					if(spawnpoints[b].have_enemy == false)
					{
						// R chooses point 0 or 1 of the lane, and E is a candidate pool index from
						// 0 to 4.
						int R = Random.Range(0,2);
						
						int E = Random.Range(0,5);
						
						// With enemies 0..4 all in use, the slot waits for one to come back.
						if(pool_enemy_script.GetRange(0,5).TrueForAll(e => e.enemystate == es.inuse))
						{
							break;
						}
						// Loops until a free enemy is found.
						while(pool_enemy_script[E].enemystate == es.inuse)
						{
							E = Random.Range(0,5);	
						}

						// The mine is placed 50 units further along z and parented to
						// queuesects[2], so it rides with that section instead of the spawn point.
						if(E==2)
						{
							enemy_pool[2].gameObject.SetActive(true);
							enemy_pool[E].transform.position = spawnpoints[b].points[1].transform.position + new Vector3(0,0,50);
							GameObject follow_tube = SectionSpawn.Reference.queuesects[2];
							enemy_pool[E].transform.parent =  follow_tube.transform;
						}
						else
						{
							//setting poition and parent
							enemy_pool[E].transform.position = spawnpoints[b].points[R].transform.position;
							enemy_pool[E].transform.parent = spawnpoints[b].points[R].transform;
						}
						
						//mark slot as have enemy
						spawnpoints[b].have_enemy = true;
						//change the state of the enemy to inuse
						pool_enemy_script[E].enemystate = es.inuse;
						//set the slot its inuse
						pool_enemy_script[E].spawn_slot = b;
						//set back to false
						pool_enemy_script[E].back = false;
						
						Music_SFX.Reference.EnemySound(0);
						
						respawn_time = 0f;
					    
					    //force end loop
						break;
					}
				}
			}
		}
		
		// After each spawn zeroes respawn_time, the next spawn is at least 2 seconds away (3 /
		// 1.5).
		if (respawn_time < 3.0f) 
		{
			respawn_time += Time.deltaTime * 1.5f;
		}
		
	}
	
	/// <summary>
	/// Places the smally in lane 2 with the same bookkeeping as Update. It doesn't check whether
	/// the lane or the enemy is free and doesn't touch respawn_time, and the spawn methods below
	/// work the same way.
	/// </summary>
	public void spawnSmally()
	{
		enemy_pool[3].transform.position = spawnpoints[2].points[1].transform.position;
		enemy_pool[3].transform.parent = spawnpoints[2].points[1].transform;
		spawnpoints[2].have_enemy = true;
		pool_enemy_script[3].enemystate = es.inuse;
		pool_enemy_script[3].spawn_slot = 2;
		pool_enemy_script[3].back = false;
	}
	
	/// <summary>
	/// Unlike Update's cannon spawn, this doesn't activate the object or reset the kill count.
	/// </summary>
	public void spawnCannon()
	{
		enemy_pool[5].transform.position = spawnpoints[2].points[1].transform.position;
		enemy_pool[5].transform.parent = spawnpoints[2].points[1].transform;
		spawnpoints[2].have_enemy = true;
		pool_enemy_script[5].enemystate = es.inuse;
		pool_enemy_script[5].spawn_slot = 2;
		pool_enemy_script[5].back = false;
	}
	
	public void spawnSpider()
	{
		enemy_pool[4].transform.position = spawnpoints[0].points[1].transform.position;
		enemy_pool[4].transform.parent = spawnpoints[0].points[1].transform;
		spawnpoints[0].have_enemy = true;
		pool_enemy_script[4].enemystate = es.inuse;
		pool_enemy_script[4].spawn_slot = 0;
		pool_enemy_script[4].back = false;
	}
	
	public void spawnCharger()
	{
		enemy_pool[1].transform.position = spawnpoints[1].points[2].transform.position;
		enemy_pool[1].transform.parent = spawnpoints[1].points[2].transform;
		spawnpoints[1].have_enemy = true;
		pool_enemy_script[1].enemystate = es.inuse;
		pool_enemy_script[1].spawn_slot = 1;
		pool_enemy_script[1].back = false;
	}
	
	public void spawnBobobot()
	{
		enemy_pool[0].transform.position = spawnpoints[0].points[5].transform.position;
		enemy_pool[0].transform.parent = spawnpoints[0].points[5].transform;
		spawnpoints[0].have_enemy = true;
		pool_enemy_script[0].enemystate =  es.inuse;
		pool_enemy_script[0].spawn_slot = 0;
		pool_enemy_script[0].back = false;
	}
	
	/// <summary>
	/// Unlike Update, this doesn't activate the mine or parent it to a track section.
	/// </summary>
	public void spawnMine()
	{
		enemy_pool[2].transform.position = spawnpoints[2].points[2].transform.position;
		enemy_pool[2].transform.parent = spawnpoints[2].points[2].transform;
		spawnpoints[2].have_enemy = true;
		pool_enemy_script[2].enemystate =  es.inuse;
		pool_enemy_script[2].spawn_slot = 2;
		pool_enemy_script[2].back = false;
	}
	
	/// <summary>
	/// Called by Enemy when it returns to the pool, with the lane recorded at spawn.
	/// </summary>
	public void This_Slot_Is_Empty ( int i )
	{
		spawnpoints[i].have_enemy = false;	
	}
}
