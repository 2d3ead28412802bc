using UnityEngine;

/// <summary>
/// The main camera: it carries the player forward from the intro until the first section's StartPoint
/// stops it. Its trigger, tagged MainCamera, sends the circuits that pass back to the pool.
/// </summary>
public class CameraMove : MonoBehaviour 
{
	public static CameraMove Reference;
	public CamState CameraState = CamState.menu;
	public GameObject black_plane;
	
	void Awake()
	{
		Reference = this;
	}
	
	void Update()
	{
		if(CameraState == CamState.instatic)
		{
			transform.Translate(new Vector3(0, 0, System_manager.Reference.move_speed * Time.deltaTime), Space.World);
		}
	}
	
	public void BlackScreen()
	{
		black_plane.SetActive(true);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "circuit")
		{
			Circuit_Spawn.Reference.SpendBackToPoolCamera(other.gameObject);
		}
	}
}
