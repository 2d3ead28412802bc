// Stand-in for the analytics script: no analytics service here; a screen's name is printed.
using System.Collections;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	public IEnumerator LogScreen(string title)
	{
		Debug.Log("Analytics screen: " + title);
		yield break;
	}
}
