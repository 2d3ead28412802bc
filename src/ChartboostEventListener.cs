using UnityEngine;

/// <summary>
/// Empty listener; ChartboostAndroidEventListener holds all the ad handling.
/// </summary>
public class ChartboostEventListener : MonoBehaviour {}
