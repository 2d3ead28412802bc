/*
 * Animates a texture by scaling the shared material's main texture to one cell of a
 * columns-by-rows grid. The offset then steps to the next cell framesPerSecond times a second,
 * looping forever.
 */
using UnityEngine;
using System.Collections;

public class Texture_Animation_detail : MonoBehaviour {

	public int index;
	public int columns = 2;
	public int rows = 2;
	public float framesPerSecond = 10f;
	
	void Start ()
	{
		StartCoroutine(updateTiling());
		Vector2 size = new Vector2(1.0f/columns,1.0f/rows);
		renderer.sharedMaterial.SetTextureScale("_MainTex",size); 
	}
	
	IEnumerator updateTiling()
	{
		while(true)
		{
			index++;
			if(index>=rows*columns) 
			{
				index = 0;
			}
			
			// x is the fractional part of index/columns; in a 2 by 2 grid index 3 gives 1.5 minus
			// 1, so 0.5, and y is 1/2, so 0.5.
			Vector2 offset = new Vector2((float)index/columns-index/columns, (float)(index/columns)/rows);
			
			renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
			
			yield return new WaitForSeconds(1.0f/framesPerSecond);		
		}
	}
}
