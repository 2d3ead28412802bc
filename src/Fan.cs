/*
 * While its section is out of the pool, the fan spins about its local z axis at 50 degrees per
 * second. Once it is more than 5 units behind the player, its material fades toward fully
 * transparent at a rate scaled by the current speed. Otherwise it snaps back to the original
 * colour stored in Start.
 */
using UnityEngine;

public class Fan : MonoBehaviour {

	public Section_move sm;

	private GameObject player;
	public MeshRenderer fan_render;
	private Color fade_color;
	private Color orig_color;


	void Start () 
	{

		player = GameObject.FindGameObjectWithTag ("Player");
		orig_color = fan_render.material.color;
		fade_color = orig_color;
		fade_color.a = 0;
	}
	
	void Update ()
	{
		if(sm.ThisSecState != SectionState.inpool)
		{
			transform.Rotate(0f, 0f, Time.deltaTime * 50f);
			if(transform.position.z < (player.transform.position.z - 5) )
			{
				fan_render.material.color = Color.Lerp(fan_render.material.color, fade_color, System_manager.Reference.current_speed * 0.1f * Time.deltaTime);
			}
			else
			{
				fan_render.material.color = orig_color;
			}
		}

	}



}
