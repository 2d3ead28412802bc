/*
 * Sets isgrounded each frame when this object is at or below y -9.9, for PlayerAnimation's
 * run-or-hover choice.
 */
using UnityEngine;

public class CheckGround : MonoBehaviour 
{
	public bool isgrounded = false;
	public static CheckGround Reference;

	void Start () 
	{
		Reference = this;
	}
	

	void Update () 
	{
		if(this.transform.position.y <= -9.9f)
		{
			isgrounded = true;
		}
		else
		{
			isgrounded = false;
		}
	}
}
