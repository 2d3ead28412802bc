/*
 * Animates a sprite by setting its name to 2, 3, 4, 5, 1 and repeating, one step every
 * 1/framesPerSecond seconds, which is 0.1 s at 10.
 */
using UnityEngine;
using System.Collections;

public class loader : MonoBehaviour
{
	public UISprite sprite_script;
	public int index = 1;
	public float framesPerSecond = 10.0f;
	 
	 
	void Start()
	{
		StartCoroutine(updateTiling());
	}
	 
	IEnumerator updateTiling()
	{
		while(true)
		{
			index = index + 1;

			if(index >= 6)
			{
				index = 1;
			}
			sprite_script.spriteName = index.ToString();
			yield return new WaitForSeconds(1f / framesPerSecond);
		}
	}
}
