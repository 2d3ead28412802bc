/*
 * Runs the smally enemy's path animation and its reusable slime shot. While its Enemy is inuse, it
 * plays the path chosen by move_rout and fills counter at 0.25 per second, so it fires about every
 * 4 seconds. A shot falls at move_speed to the floor at y −15.70, pops for 0.2 s, then rests on
 * the floor riding a track section until it passes 10 units behind the camera. After that both
 * slime objects return to their start position. HitSlime ends a shot early.
 */
using UnityEngine;
using System.Collections;

public enum slimeinfo{inpool,shooting,onfloor,pop};

public class Smally : MonoBehaviour 
{
		
	public Enemy smally_enemy;
	
	/// <summary>
	/// Holds the most recently started instance.
	/// </summary>
	public static Smally Reference;
	
	public GameObject slime_ball;
	public GameObject slime_poped;
	
	public slimeinfo slimestate;
	
	public float counter;
	
	/// <summary>
	/// Where both the ball and the popped slime wait between shots.
	/// </summary>
	private Vector3 inpoolpos;
	
	/// <summary>
	/// Guards the pool reset so it runs once. It is cleared each frame the slime is shooting.
	/// </summary>
	private bool slimeback;
	
	public GameObject slime_destory;
	/// <summary>
	/// Keeps the landing sound to once per shot.
	/// </summary>
	private bool playsound ;
	
	public GameObject smally_child;
	
	void  Start () 
	{
		Reference = this;
		slimestate= slimeinfo.inpool;	
		inpoolpos = slime_ball.transform.position;
	}
	
	void  Update () 
	{
		
		if(smally_enemy.enemystate == es.inuse)
		{
			smally_child.animation.Play("smally_ilde");
			// move_rout 0, or any value other than 1 and 2, plays path 3.
			switch (smally_enemy.move_rout)
			{
			case 1:   
				transform.animation.Play ("animated_path1"); 
				break;
			case 2:   
				transform.animation.Play ("animated_path2"); 
				break;
			default:   
				transform.animation.Play ("animated_path3"); 
				break;
			}
			
			if(counter < 1)
			{
				counter += Time.deltaTime*0.25f;
			}
		}
		else
		{
			smally_child.animation.Stop();
		}
		
		// Firing moves the ball to 5 units nearer the camera than the smally and restarts
		// shooting, even if an earlier slime is still on the floor.
		if(counter >= 1)
		{
			if(slimestate == slimeinfo.onfloor)
			{
				counter = 0;
			}
			slime_ball.transform.position = transform.position + new Vector3(0,0,-5);
			slimestate = slimeinfo.shooting;
			counter = 0;
		
		}
		
		if(slimestate == slimeinfo.shooting)
		{ 
			slimeback = false;
			
			// Re-parenting each frame carries the ball with queuesects[1], while the Translate
			// below drops it straight down in world space.
			GameObject follow_tube = SectionSpawn.Reference.queuesects[1];
			slime_ball.transform.parent = follow_tube.transform;
			
			slime_ball.transform.Translate(Vector3.down * Time.deltaTime * System_manager.Reference.move_speed, Space.World);
			// The ball is clamped to the floor, and slime_pop switches the state to pop right
			// away, so one landing starts one pop.
			if(slime_ball.transform.position.y <= -15.70f && slimestate != slimeinfo.onfloor)
			{
				slime_ball.transform.position = new Vector3(slime_ball.transform.position.x, -15.70f, slime_ball.transform.position.z);
				
				StartCoroutine(slime_pop());
				
				if(playsound == false)
				{
					Music_SFX.Reference.EnemySound(7);
					playsound = true;
				}
			}
								
		}
		
		if(slimestate == slimeinfo.onfloor)
		{
			// Held on the floor with no rotation every frame it rests there.
			slime_poped.transform.position = new Vector3(slime_poped.transform.position.x, -15.70f, slime_poped.transform.position.z);
			slime_poped.transform.eulerAngles = Vector3.zero;
			slime_poped.animation.CrossFade("slime_loop");
		}
		
		if(slimestate == slimeinfo.inpool && slimeback == false)
		{
			slime_ball.transform.parent = null;
			slime_ball.transform.position = inpoolpos;	
			slime_poped.transform.parent = null;
			slime_poped.transform.position = inpoolpos;
			
			playsound = false;
			slimeback = true;
		}
		
		if(slimestate == slimeinfo.onfloor)
		{
			// The popped slime rides its section back toward the camera and is pooled once its z
			// is 10 or more units behind it.
			if(slime_poped.transform.position.z <= Camera.main.transform.position.z - 10)
			{
				slimestate = slimeinfo.inpool;	
			}
		}
	}
	
	IEnumerator slime_pop()
	{
		
		GameObject section = SectionSpawn.Reference.queuesects[1];
		
		slime_poped.transform.position = slime_ball.transform.position;
		slime_poped.transform.parent = section.transform;
		slimestate = slimeinfo.pop;
		
		slime_poped.animation.CrossFade("slime_pop");
		
		yield return new WaitForSeconds(0.2F);
		// A slime hit or refired during the pop keeps that state.
		if(slimestate == slimeinfo.pop)
		{
			slimestate = slimeinfo.onfloor;
		}
	}
	
	/// <summary>
	/// A coroutine, so callers must start it. Setting inpool makes the next Update reset the ball,
	/// while the destroy effect shows 5 units further along z for 0.8 s.
	/// </summary>
	public IEnumerator HitSlime()
	{
		slime_destory.transform.position = slime_ball.transform.position + new Vector3(0,0,5);
		slimestate = slimeinfo.inpool;	
		
		slime_destory.SetActive(true);
		yield return new WaitForSeconds(0.8F);
		slime_destory.SetActive(false);
	}
}
