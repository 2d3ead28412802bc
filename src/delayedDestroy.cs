/*
 * Destroys its own game object timeToLiveInSeconds after it starts.
 */
using UnityEngine;

public class DelayedDestroy : MonoBehaviour {
	public float timeToLiveInSeconds =1f;
	void Start () 
	{
	if (gameObject){
			Destroy (gameObject, timeToLiveInSeconds);
			
		}
	}
}
