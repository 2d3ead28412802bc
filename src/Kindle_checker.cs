using UnityEngine;

/// <summary>
/// Tells which store the device uses: Google's, or Amazon's on a Kindle.
/// </summary>
public class Kindle_checker : MonoBehaviour 
{
	public static Kindle_checker Reference;
	public bool iskindle;
	
	void Awake()
	{
		Reference = this;
	}
}
