/*
 * Handles one mine in a group that shares one Enemy, mine_enemy. Each bullet costs the mine its
 * own personal_health and also lowers the shared health. When its own health runs out, the mine
 * hides its model, disables its collider and explodes once. A green mine also detonates the four
 * mines in greenMines_script one after another, and each of those sets the shared health to zero
 * or below so the group dies. While the shared Enemy is pooled, every mine restores its health,
 * model and collider each frame.
 */
using UnityEngine;
using System.Collections;

public enum mine_info {green, red};

public class Mine : MonoBehaviour 
{
	public int personal_health = 10;
	/// <summary>
	/// The value personal_health is reset to while the group is pooled.
	/// </summary>
	public int intital_personal_health = 10;
	
	public Enemy mine_enemy;
	
	public GameObject hit_orange;
	private MeshRenderer hit_orange_mesh;
	
	public GameObject explode_parent;
	private GameObject  explode;
	private MeshRenderer explode_mesh;
	private GameObject  explode_particle;
	
	public mine_info mine_type;
	
	private GameObject child;
	
	private bool dead;
	
	/// <summary>
	/// Needs at least four entries, because a green mine's chain uses indices 0 to 3.
	/// </summary>
	public Mine[] greenMines_script;
	
	public GameObject explode_prefab;
	
	public GameObject mineobj;
	
	// Use this for initialization
	void  Start () 
	{
		hit_orange_mesh = hit_orange.GetComponent<MeshRenderer>();
		
		explode = explode_parent.transform.Find("shockwave").gameObject;
		explode_particle = explode_parent.transform.Find("Particle System").gameObject;
		explode_mesh = explode.GetComponent<MeshRenderer>();
		
		if(mine_type == mine_info.green)
			child = transform.Find("Enemy_mine_green_prefab").gameObject;
		else
			child = transform.Find("Enemy_mine_red_prefab").gameObject;
	}
	
	// Update is called once per frame
	void  Update () 
	{	
		// This runs every frame while pooled, so the mine stays whole until the group is next
		// spawned.
		if(mine_enemy.enemystate == es.inpool)
		{
			personal_health = intital_personal_health;
			child.SetActive(true);
			transform.collider.enabled = true;
			transform.collider.isTrigger = false;
			mineobj.animation.Stop();
			
			dead = false;
		}
		else
		{
			mineobj.animation.Play("mine_loop");
			// The dead flag limits the explosion and chain to once per use.
			if(personal_health <= 0 && dead == false)
			{
				explode_parent.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z -10);
				Music_SFX.Reference.EnemySound(6);
				StartCoroutine(PlayExplode());
				personal_health = 0;
				
				child.SetActive(false);
				transform.collider.enabled = false;
				if(mine_type == mine_info.green)
				{
					// Started together, the four blasts land at 0, 0.15, 0.3 and 0.45 s.
					for(int i = 0; i < 4; i++)
						StartCoroutine(PlaySpecialExplode(greenMines_script[i].gameObject.transform, i));
				}
				
				dead = true;
			}
		}
	}
	
	void  OnTriggerEnter(Collider hit) 
     { 
		
		// Sends the whole group straight to the pool. Enemy's kill path runs only while the group
		// is inuse, so this counts no kill.
		if(hit.gameObject.tag == "MainCamera")
		{
			mine_enemy.enemystate = es.inpool;
		}
		
		if (hit.tag == "bullet" && personal_health > 0) 
		{
			hit_orange.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 10);
			//do health stuff
			StartCoroutine(PlayHit());
			// Same pattern as Enemy: the hit that takes the shared health from 1 to 0 zeroes
			// respawn_time.
			if(mine_enemy.health == 1)
			{
				EnemySpawn.Reference.respawn_time = 0;
			}
			personal_health--;
			mine_enemy.health--;
			
			Music_SFX.Reference.PlayerSound(6);
		}
		
		// Touching the player explodes the mine and hides it but leaves personal_health unchanged,
		// so no chain starts and the dead flag stays false.
		if (hit.tag == "Player" && personal_health > 0) 
		{			
			explode_parent.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z -10);
			transform.collider.isTrigger = true;
			child.SetActive(false);
			Music_SFX.Reference.EnemySound(6);
			StartCoroutine(PlayExplode());
		}
     }
	
	IEnumerator PlayHit()
	{
		hit_orange_mesh.enabled = true;
		
		yield return new WaitForSeconds(0.5F);
		hit_orange_mesh.enabled = false;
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
	/// Index i doubles as the delay step. For example, i = 3 waits 0.45 s before its blast, whose
	/// prefab copy is destroyed 0.5 s later.
	/// </summary>
	IEnumerator PlaySpecialExplode(Transform mine, int i)
	{		
		greenMines_script[i].child.transform.parent.collider.isTrigger = true;
		transform.collider.enabled = false;
		greenMines_script[i].child.SetActive(false);
		yield return new WaitForSeconds(0.15F * i);
		
		Object exp = Instantiate(explode_prefab, mine.position, mine.rotation);
		yield return new WaitForSeconds(0.5F);
		Destroy(exp);
		
		// Setting the shared health to minus this mine's remaining health, for example −6 when 6
		// remains, is zero or below in every case. That makes Enemy run the kill. Zeroing the
		// target's health then lets the target's own Update run its death branch.
		mine_enemy.health = -greenMines_script[i].personal_health;
		greenMines_script[i].personal_health = 0;
	}
}
