using UnityEngine;

/// <summary>
/// Empty listener; the Android listener above holds all the ad handling.
/// </summary>
public class ChartboostEventListener : MonoBehaviour {}
