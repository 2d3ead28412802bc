/*
 * Runs one pooled enemy from its spawn to its return, with behaviour chosen by enemy_type.
 * EnemySpawn places the enemy at a spawn point, marks it inuse and clears back. Bullet triggers
 * then lower health. When health drops to zero or below, Update counts the kill, plays the death
 * effects and sets the enemy back to inpool. In the same frame the pool branch frees the spawn
 * slot, moves the enemy home and restores its health once, and back guards that reset until the
 * next spawn. EnemySpawn, Mine, Smally and Spider read or write its public fields, so they all
 * share this state.
 */
using UnityEngine;
using System.Collections;

public enum etype {student,charger,spider,smaley,mine,cannon};

/// <summary>
/// An inuse enemy sits under a spawn point, and an inpool enemy waits at inpoolpos.
/// </summary>
public enum es {inuse,inpool};

public class Enemy : MonoBehaviour {
	
	public int health = 7;
	
	public etype enemy_type;
	
	public es enemystate;
	
	/// <summary>
	/// Captured in Start from the editor position, and restored on every return to the pool.
	/// </summary>
	public Vector3 inpoolpos;
	/// <summary>
	/// True once the pool reset has run. The spawner sets it false on each placement so that the
	/// next return resets the enemy again.
	/// </summary>
	public bool back;
	
	public GameObject hit_orange;
	private MeshRenderer hit_orange_mesh;
	
	public GameObject hit_blue;
	private MeshRenderer hit_blue_mesh;
	
	public GameObject explode_parent;
	private GameObject  explode;
	private MeshRenderer explode_mesh;
	private GameObject  explode_particle;
	
	public GameObject spawn_effect;
	private MeshRenderer spawn_effect_mesh;
	
	private Texture_Animation_detail spawn_texture_anime;
	
	private float x;
	private float y;
	private float tmp_x;
	private float tmp_y;
	/// <summary>
	/// The charger picks a new target when this reaches 1, so any code that sets it to 1 forces an
	/// immediate retarget.
	/// </summary>
	public float move_timer = 1.0f;
	
	/// <summary>
	/// Rerolled to 0, 1 or 2 on each death. Smally reads it to choose its path animation.
	/// </summary>
	public int move_rout = 0;
	
	public bool stop = false;
	
	/// <summary>
	/// Index into EnemySpawn.spawnpoints. It is written by the spawner and freed on return.
	/// </summary>
	public int spawn_slot;
	
	/// <summary>
	/// While false, bullets do no damage, and a charger shows the blue effect and retargets
	/// instead.
	/// </summary>
	public bool hittable = true;
	
	/// <summary>
	/// Health restored on each return. Cannon and mine use the fixed values set in Start rather
	/// than the inspector value.
	/// </summary>
	private int intital_health;
	
	private float cannon_time = 0.0f;
	
	private bool spawned;
	/// <summary>
	/// Makes the spawn texture animation rewind to frame 0 only once per spawn.
	/// </summary>
	private bool animation_restart = false;
	
	public GameObject child;
	
	public Material mat;
	
	// Use this for initialization
	void Start () 
	{
		// Every enemy starts pooled, and its editor position becomes its home.
		enemystate = es.inpool;
		inpoolpos = transform.position;
		
		// Only the other types have effect objects assigned, which is why every later use of them
		// is gated on this same type test.
		if(enemy_type != etype.cannon && enemy_type != etype.mine)
		{
			intital_health = health;
			//hit effect
			hit_orange_mesh = hit_orange.GetComponent<MeshRenderer>();
			
			spawn_effect_mesh = spawn_effect.GetComponent<MeshRenderer>();
			spawn_texture_anime = spawn_effect.GetComponent<Texture_Animation_detail>();
			//explode
			explode = explode_parent.transform.Find("shockwave").gameObject;
			explode_particle = explode_parent.transform.Find("Particle System").gameObject;
			explode_mesh = explode.GetComponent<MeshRenderer>();
			
			if(enemy_type == etype.charger)
			{
				hit_blue_mesh = hit_blue.GetComponent<MeshRenderer>();
			}
		}
		else
		{
			// For example, a mine group always returns with 22 health, whatever the inspector
			// says.
			if(enemy_type == etype.cannon)
				intital_health = 20;
			
			if(enemy_type == etype.mine)
				intital_health = 22;
		}
	}
	
	void OnTriggerEnter(Collider hit) 
	{
		if (hit.tag == "bullet" && hittable == true) 
		{
			// Effects are placed 10 units nearer the camera on z so they draw in front of the
			// enemy; cannon and mine have none.
			if(enemy_type != etype.cannon && enemy_type != etype.mine)
			{
				hit_orange.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 10);
				//do health stuff
				StartCoroutine(PlayHit());
			}
			// At health 1 this hit is the killing one. Zeroing respawn_time holds off the next
			// spawn: EnemySpawn counts it up at 1.5 per second to 3, which takes about 2 seconds.
			if(health == 1)
			{
				EnemySpawn.Reference.respawn_time = 0;
			}
			// Runs for every type, including cannon and mine, so mat must be assigned on all of
			// them.
			StartCoroutine(Shake());
			// Several hits in one frame can push health below zero, and Update's test of zero or
			// below still catches that.
			health--;
			
			Music_SFX.Reference.PlayerSound(6);
			
		}
		// A charger that isn't hittable takes no damage. It only flashes blue and is pushed into a
		// new move.
		if (hit.tag == "bullet" && enemy_type == etype.charger && hittable == false) 
		{
			hit_blue.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 10);
			StartCoroutine(PlayNonHitable());
			
			move_timer = 1.0F;
		}
		
		if (hit.tag == "obstacle" && enemy_type == etype.charger)
		{
			move_timer = 1.0F;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Requiring inuse makes the kill count once, because the state switches to inpool at the
		// end of this block.
		if (health <= 0 && enemystate != es.inpool) 
		{
			if(enemy_type != etype.cannon && enemy_type != etype.mine)
			{
				System_manager.Reference.temp_current_kill += 1;
				
				PersistantGameData.Reference.EnemiesKilledCurrentGame += 1;
				
				explode_parent.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z -10);
				StartCoroutine(PlayExplode());
				
				//optional move rout change
				int R = Random.Range(4,6);	
				Music_SFX.Reference.EnemySound(R);
				
				move_rout = Random.Range(0,3);
			}
			else if(enemy_type == etype.cannon)
			{	
				// A living cannon keeps spawning off every frame, so its death has to turn
				// spawning back on.
				EnemySpawn.Reference.okay_to_spawn = true;
				
				print("U Get a power up!");	
				// Power is 0 to 4, and no power up is given while the player already has the
				// extreme one.
				int power = Random.Range(0,5);
				if(Player_Power_Up.Reference.Current_PU != PPU_info.extreme)
				{
					Player_Power_Up.Reference.GetAPowerUp(power);
				}
				
				System_manager.Reference.temp_current_kill += 1;
				
				PersistantGameData.Reference.EnemiesKilledCurrentGame += 1;
				
				animation.Stop();
			}
			else if(enemy_type == etype.mine)
			{
				System_manager.Reference.temp_current_kill += 1;
				
				PersistantGameData.Reference.EnemiesKilledCurrentGame += 1;
				
				gameObject.SetActive(false);
			}
			
			enemystate = es.inpool;
		}
		
		if (enemystate== es.inpool) 
		{
			if (back == false) 
			{
				if(enemy_type == etype.mine)
				{
					// Picks layout 0 to 4 for Mine_Position. Clearing sorted lets that layout be
					// applied once.
					Mine_Position.random_set = Random.Range(0,5);	
					Mine_Position.sorted = false;
					// Hidden at its death, which ended its chain blasts, the group waits shown so that
					// each Mine makes itself whole again before the next use.
					gameObject.SetActive(true);
				}
				if (enemy_type == etype.cannon) 
				{
					cannon_time = 0;
				}
			
				EnemySpawn.Reference.This_Slot_Is_Empty (spawn_slot);	
			
				// Detaching from the spawn point stops the enemy from following the moving track
				// while it waits.
				transform.parent = null;
				transform.position = inpoolpos;
						
				transform.eulerAngles = new Vector3(0,180,0) ;
			
								
				health = intital_health;
				
				spawned = false;
				
				animation_restart = false;
				
				back = true;
			}
				
		}
		else 
		{
			
			// While spawned is false, a PlaySpawn coroutine starts every frame. The first one to
			// finish sets spawned, which ends this.
			if(enemy_type != etype.cannon && enemy_type != etype.mine) 
			{
				if (spawned == false) 
				{
					if(animation_restart == false)
					{
						spawn_texture_anime.index = 0;
						animation_restart = true;
					}
					StartCoroutine (PlaySpawn());
				}
			}
			
			//okay to spawn off
			if (enemy_type == etype.cannon)
			{
				// The cannon blocks all other spawns while it lives. After 10 seconds alive it
				// returns to the pool with health above zero, so no kill or power up is counted.
				animation.Play ("animated_path4_fodder"); 
				
				EnemySpawn.Reference.okay_to_spawn = false;
				
				cannon_time += Time.deltaTime;
				
				if(cannon_time >= 10.0f)
				{
					enemystate = es.inpool;
					EnemySpawn.Reference.okay_to_spawn = true;
				}
			}
			
			//charger stuff
			if(enemy_type == etype.charger && stop == false)
			{
				// tmp_x is an int from 14 to 19, and the y test repeats the x parity. An odd roll
				// moves right and up, and an even roll moves left and down. For example, at x 20 a
				// roll of 15 gives x = min(35, 24) = 24 and y raised by 13 to 15, capped at
				// 9.706843.
				if(move_timer >= 1.0F)
				{
					
					tmp_x = Random.Range(14,20);
					tmp_y = Random.Range(13,16);
					
					if(Mathf.FloorToInt(tmp_x)%2 != 0)
					{
						x = Mathf.Clamp(transform.position.x + tmp_x,-24,24);
						
						if(Mathf.FloorToInt(tmp_x)%2 != 0)
						{
							y = Mathf.Clamp(transform.position.y + tmp_y, -9.944176F,9.706843F);
						}
						else
						{
							y = Mathf.Clamp(transform.position.y - tmp_y, -9.944176F,9.706843F);
						}
						
					}
					else
					{
						x = Mathf.Clamp(transform.position.x - tmp_x,-24,24);
						
						if(Mathf.FloorToInt(tmp_x)%2 != 0)
						{
							y = Mathf.Clamp(transform.position.y + tmp_y, -9.944176F,9.706843F);
						}
						else
						{
							y = Mathf.Clamp(transform.position.y - tmp_y, -9.944176F,9.706843F);
						}
						
					}
					
					// The new target is held for one second of move_timer, unless a hit or an
					// obstacle sets the timer back to 1.
					move_timer = 0.0F;
				}
				
				if(move_timer < 1.0F)
				{
					move_timer += Time.deltaTime;
				}
				// The velocity starts from zero every frame, so no momentum carries over. Each
				// frame the enemy simply moves part of the way toward the target, with a 0.1
				// smooth time.
				Vector3 velocity = Vector3.zero;
				transform.position = Vector3.SmoothDamp(transform.position, new Vector3(x,y, transform.position.z), ref velocity, 0.1F); 
			}
			}
		
	}
	
	/// <summary>
	/// After 0.1 s the flash is placed 10 units nearer the camera at the child, and it is shown for
	/// 0.18 s.
	/// </summary>
	IEnumerator PlaySpawn()
	{
		yield return new WaitForSeconds(0.1F);
		spawn_effect.transform.position = child.transform.position + new Vector3(0,0,-10);
		spawn_effect_mesh.enabled = true;
		
		yield return new WaitForSeconds(0.18F);
		spawn_effect_mesh.enabled = false;
		spawned = true;
	}
	
	/// <summary>
	/// Each hit starts its own coroutine, so an earlier one can hide the flash before a later hit's
	/// half second is up.
	/// </summary>
	IEnumerator PlayHit()
	{
		hit_orange_mesh.enabled = true;
		
		yield return new WaitForSeconds(0.5F);
		hit_orange_mesh.enabled = false;
	}
	
	IEnumerator PlayNonHitable()
	{
		hit_blue_mesh.enabled = true;
		
		yield return new WaitForSeconds(0.5F);
		hit_blue_mesh.enabled = false;
	}
	
	IEnumerator PlayExplode()
	{
		explode_mesh.enabled = true;
		explode_particle.SetActive(true);
		
		yield return new WaitForSeconds(0.5F);
		explode_mesh.enabled = false;
		explode_particle.SetActive(false);
	}
	
	/// <summary>
	/// Tilts +10, −20 and +10 degrees around z over 0.15 s while tinted red. The final line zeroes
	/// z anyway, which undoes overlapping shakes.
	/// </summary>
	public IEnumerator Shake()
	{
		
		transform.Rotate(0, 0, 10);
		
		mat.color = new Color(255,0,0,255);// set to red
		
		yield return new WaitForSeconds(0.05F);
		transform.Rotate(0, 0, -20);
		
		yield return new WaitForSeconds(0.05F);
		transform.Rotate(0, 0, 10);
		
		yield return new WaitForSeconds(0.05F);
	
		
		mat.color = new Color(255,255,255,255);// set to white just in case
		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
	}
	}
