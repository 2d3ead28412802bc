// Part of the billing stand-ins (GoogleIAB/, AmazonIAP/): a store answers a moment after it is asked,
// about a second of real time, also while the game is frozen.
using System;
using System.Collections;
using UnityEngine;

public class StoreAnswer : MonoBehaviour
{
	public static void Later(Action answer)
	{
		GameObject go = new GameObject("store_answer");
		StoreAnswer waiter = go.AddComponent<StoreAnswer>();
		waiter.StartCoroutine(waiter.Wait(answer));
	}

	IEnumerator Wait(Action answer)
	{
		float until = Time.realtimeSinceStartup + 1f;
		while(Time.realtimeSinceStartup < until)
		{
			yield return null;
		}
		Destroy(gameObject);
		answer();
	}
}
