/*
 * Pools bullets found under bullet_pool_parent, with parallel lists for state, park position,
 * flight time left and a parked flag, all filled together in Start. Each frame Update sets aim
 * geometry from the power-up and sphere-casts forward to pick a lock-on target and place its
 * marker. It wraps the slot index, then fires from free slots when the animation flags a shot and
 * the cooldown allows: one bullet, or two with dual_gun. Finally it advances the cooldown and
 * moves or parks every bullet.
 */
using UnityEngine;
using System.Collections.Generic;

public enum Thisbulletstate{inpool,inuse};

public class Shoot_Bullet : MonoBehaviour {
	public static Shoot_Bullet Reference;

	public Transform bullet_pool_parent;
	public List <GameObject> bullet_pool = new List<GameObject>();
	public List<Thisbulletstate> bulletstate= new List<Thisbulletstate>();
	private List<Vector3> inpoolPos = new List<Vector3>();

	/// <summary>
	/// Seconds of flight left per slot; each shot sets 0.6, and at zero the slot returns to the
	/// pool.
	/// </summary>
	public List <float> bullet_travel_time= new List<float>();

	/// <summary>
	/// Next slot to fire from.
	/// </summary>
	public int current_Index;
	public Transform right_hand;
	public Transform left_hand;

	private int numOfp;
	/// <summary>
	/// Units per second along the bullet's local z, so a 0.6 second flight covers about 360 units.
	/// </summary>
	private float bulletSpeed = 600f;

	public bool okay_to_shoot = true;
	/// <summary>
	/// Seconds since the last shot, compared with shooting_rate.
	/// </summary>
	private float colder;
	public float shooting_rate;

	private GameObject player;

	public float lock_range;
	public float lock_radius;
	public LayerMask mask;

	public bool locked_on ;
	public GameObject lockon_GUI;
	public GameObject lock_on_target;
	public float right_hand_offset;

	/// <summary>
	/// True once a slot has been moved back to its park position, so the reset happens only once
	/// per return.
	/// </summary>
	private List<bool> back =new List<bool>();

	void Start ()
	{
		Reference = this;
		player = GameObject.FindGameObjectWithTag ("Player");
		foreach(Transform bullet in bullet_pool_parent)
		{
			bullet_pool.Add(bullet.gameObject);
		}
		numOfp = bullet_pool.Count;
		
		for (int i=0; i< numOfp; i=i+1)
		{
			bulletstate.Add(Thisbulletstate.inpool);
			inpoolPos.Add(bullet_pool[i].transform.position);
			bullet_travel_time.Add(0f);
			back.Add(true);
		}

	}


	void Update ()
	{
		if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun)
		{
			// With dual_gun the cast is centred with no offset and widened to radius 20; otherwise
			// it is offset 5 on x with radius 10.5.
			right_hand_offset = 0;
			lock_radius = 20;
		}
		else 
		{
			right_hand_offset = 5;
			lock_radius = 10.5f;
		}


			
		RaycastHit hit;
		// Casts up to 200 units forward against the masked layers; the first hit becomes the
		// target and the marker moves onto it.
		if(Physics.SphereCast(transform.position + new Vector3(right_hand_offset,0,0), lock_radius, transform.forward, out hit,200f, mask.value))
		{
			lock_on_target = hit.transform.gameObject;
			locked_on = true;
			lockon_GUI.SetActive(true);
			lockon_GUI.transform.position = lock_on_target.transform.position;
		}
		else
		{
			lockon_GUI.SetActive(false);
			lock_on_target = null;
			locked_on = false;
		}



			// Wraps the index before it runs off the pool end. If slot 0 is busy this scans upward
			// for any free slot; with none free the index waits at the busy slot 0.
			if(current_Index >= numOfp-1)
			{
				// Because the test is at numOfp-1, a pool of 10 wraps when the index reaches 9, so
				// the first bullet never takes the last slot.
				if(bulletstate[0] == Thisbulletstate.inpool)
				{
					current_Index = 0;
				}
				else
				{
					print ("0 is inuse");
					current_Index = 0;
					for(int s= 0; s < numOfp; s++)
					{
						if(bulletstate[s] == Thisbulletstate.inpool)
						{
							current_Index = s;
							break;
						}
					}
					
					
				}
			}

			

			if(PlayerAnimation.Reference.shooting_bullet && okay_to_shoot)
			{ 	
				// If this slot is busy nothing fires, yet the cooldown below still restarts.
				if(bulletstate[current_Index] == Thisbulletstate.inpool)
				{
					bullet_pool[current_Index].transform.position = right_hand.position;
					if(!locked_on)
					{
						bullet_pool[current_Index].transform.rotation =  player.transform.rotation;
					}
					else
					{
						// Aims from the firing hand straight at the target's position.
						bullet_pool[current_Index].transform.rotation =  Quaternion.LookRotation(lock_on_target.transform.position - right_hand.position);
					}
					bulletstate[current_Index] = Thisbulletstate.inuse;
					bullet_travel_time[current_Index] = 0.6f;
					current_Index ++;
			
					
				}

				// The second bullet uses the slot after the first; past the pool end it waits for the
				// wrap above on the next frame.
				if(Player_Power_Up.Reference.Current_PU == PPU_info.dual_gun && current_Index < numOfp && bulletstate[current_Index] == Thisbulletstate.inpool)
				{
					bullet_pool[current_Index].transform.position = left_hand.position;
					if(!locked_on)
					{
						bullet_pool[current_Index].transform.rotation =  player.transform.rotation;
					}
					else
					{
						bullet_pool[current_Index].transform.rotation =  Quaternion.LookRotation(lock_on_target.transform.position - left_hand.position);
					}
					bulletstate[current_Index] = Thisbulletstate.inuse;
					bullet_travel_time[current_Index] = 0.6f;
					current_Index ++;
				}

				// The cooldown restarts here: colder counts up each frame and re-enables shooting
				// after shooting_rate seconds, so 0.2 allows at most about five shots a second.
				okay_to_shoot = false;
				colder = 0f;
			
			} 

		if(!okay_to_shoot)
		{
			colder += Time.deltaTime;
		}

		if(colder >= shooting_rate)
		{
			okay_to_shoot = true;
		}
  
		for(int i = 0 ; i < numOfp; i++)
		{		
			if(bullet_travel_time[i] > 0f)
			{
				bullet_travel_time[i] -= Time.deltaTime;
			}

			// A slot fired this frame already holds 0.6, so it is not released here.
			if(bullet_travel_time[i] <= 0f)
			{
				bulletstate[i] = Thisbulletstate.inpool;
			}

			if(bulletstate[i] == Thisbulletstate.inpool)
			{	
				if(back[i] == false)
				{
					// Parking also zeroes the flight time, so a released slot cannot count down
					// again.
					bullet_pool[i].transform.position = inpoolPos[i];
					bullet_travel_time[i] =0f;
					back[i] = true;
				}
		
			}
		
			else
			{

				// Moves in local space along the rotation set when fired.
				bullet_pool[i].transform.Translate(new Vector3(0,0,Time.deltaTime * bulletSpeed));
				back[i] = false;
			}
			
		}
	}
	void OnDrawGizmosSelected()
	{
		// Draws the lock sphere lock_range ahead, using the same offset and radius as the cast.
		Vector3 gz = new Vector3(transform.position.x + right_hand_offset, transform.position.y,transform.position.z + lock_range);
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(gz,lock_radius);

	}
}
