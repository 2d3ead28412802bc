/*
 * Walks the spider enemy along the floor and makes it jump to fire a web at the player. While in
 * use, it walks at y −10 between x −23 and 23 at 20 units per second, and walk_time drains at 0.3
 * per second, giving about 3.3 s. Then Jump_And_Shoot runs every frame: the spider rises at v
 * units per second until it is above y 5, fires the web toward the player, and falls back to −10
 * before walking again. The web flies forward until it is behind the camera, and then it is reset.
 * webstate is static and shared by every spider, and HitWeb clears it.
 */
using UnityEngine;

public class Spider : MonoBehaviour 
{
	public Enemy enemy_script;
	
	public float walk_time = 1.0F;
	public float x;
	/// <summary>
	/// Jump speed, in units per second, for both rising and falling.
	/// </summary>
	public float v = 60.0F;
	
	public bool walkleft;
	public bool walkright;
	
	public GameObject sprider_obj;
	public SphereCollider sprider_collider;
	
	public GameObject spider_web;
	public GameObject player;
	
	private Vector3 inpoolpos;
	private GameObject webchild;
	
	/// <summary>
	/// True while the web waits in the pool. The spider rises only while this is true, so it won't
	/// jump again until the last web has been reset.
	/// </summary>
	public bool back;
	private bool shooting;
	
	public static webs webstate = webs.inpool;
	
	// Use this for initialization
	void  Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player");
		inpoolpos = spider_web.transform.position;
		webchild = spider_web.transform.FindChild("Enemy_spider_web_prefab").gameObject;
	}
	
	// Update is called once per frame
	void  Update () 
	{
		
			// Pressing K runs one frame of the jump step, whatever the spider is doing.
			if(Input.GetKeyDown("k"))
			{
				Jump_And_Shoot();	
			}
		
		if(enemy_script.enemystate == es.inuse)
		{
			if(walk_time > 0 && shooting == false)
			{
				
				sprider_obj.animation.CrossFade ("spidey_walk_loop");
				
				// Direction flips at ±23, inside the ±24 clamp, so the spider turns before it
				// reaches the edge.
				if(x >= 23)
				{
					walkleft = true;
					walkright = false;
				}
				
				if(x <= -23)
				{
					walkleft = false;
					walkright = true;
				}
				
				if(walkright == true)
				{
					x = Mathf.Clamp(transform.position.x + Time.deltaTime * 20,-24,24);
				}
				else if(walkleft == true)
				{

					x = Mathf.Clamp(transform.position.x - Time.deltaTime * 20,-24,24);
				}
					
				transform.position = new Vector3(x,-10,transform.position.z);
				walk_time -= Time.deltaTime* 0.3F;
			}
		
			// shooting halts walking, and the jump step then runs every frame until its landing
			// clears shooting and refills walk_time.
			if(walk_time <= 0)
			{
				shooting = true;
				
				if(shooting == true)
				{
					
					Jump_And_Shoot();
				}	
			}
		}
		else
		{
			sprider_obj.animation.Stop();
		}
		
		// The web is sent back once its z is at or behind the camera's.
		if(spider_web.transform.position.z <= Camera.main.transform.position.z)
		{
			webstate = webs.inpool;	
		}
		
		if(webstate == webs.inpool && back == false)
		{
			spider_web.transform.position = inpoolpos;
			webchild.animation.Stop();
			back = true;
		}
		
		if(webstate == webs.inuse)
		{
			// Local forward points along the aim LookRotation set at launch, so the web flies
			// toward where the player was.
			spider_web.transform.Translate(Vector3.forward * Time.deltaTime * 70);
			// Until web_loop is playing, web_expand is played, and web_loop takes over once
			// web_expand's time reaches 0.7 s.
			if(!webchild.animation.IsPlaying("web_loop"))
			{
				webchild.animation.Play("web_expand");
				if(webchild.animation["web_expand"].time >= 0.7)
				{
					webchild.animation.Play("web_loop");	
				}
					
			}
		}
	}
	
	void Jump_And_Shoot()
	{
			sprider_obj.animation.CrossFade ("spidey_jump");
			
			if(back == true)
			{
				transform.Translate(Vector3.up * Time.deltaTime * v);
			}
			// The web is launched from the spider's position, aimed at the player, and the spider
			// then starts falling.
			if(transform.position.y > 5 && back == true)
			{
				spider_web.transform.position =transform.position;
				spider_web.transform.rotation = Quaternion.LookRotation(player.transform.position - spider_web.transform.position);
				webstate = webs.inuse;
				back = false;
			}
			if(back == false)
			{
				transform.Translate(Vector3.down * Time.deltaTime * v);
				// The fall can end slightly below −10, but walking sets y back to exactly −10.
				if(transform.position.y <= -10)
				{
					walk_time = 1F;
					shooting = false;
				}
			}
	}
	
	/// <summary>
	/// Shared by all spiders. Each spider's Update then returns its web once, as guarded by its own
	/// back flag.
	/// </summary>
	public static void HitWeb()
	{
		webstate = webs.inpool;	
	}
}
