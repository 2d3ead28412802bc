/*
 * Per-section state machine. An inpool section is parked once at a far fixed position, and an
 * inqueue section stays where SectionSpawn placed it. An inuse section moves backward along its
 * local z at move_speed unless stopsections is set, steering by the front section's type.
 */
using UnityEngine;

public enum SectionState{inpool,inqueue,inuse};

public class Section_move : MonoBehaviour {

	/// <summary>
	/// Each instance assigns this in Start, so it holds whichever section started last.
	/// </summary>
	public static Section_move Reference;
	
	public SectionState ThisSecState;
	public SectionType Type;

	private Vector3 inpoolPos;


	public float curvesmooth = 0.2f;
	public bool back = true;


	void Start () {
		Reference = this;
		inpoolPos = new Vector3(1000,-500, -1356.908f);
		
	}
	
	void Update () {
		switch (ThisSecState)
		{
		case (SectionState.inpool):
			if(back == false)
			{
				transform.position = inpoolPos;
				back = true;
			}
			break;
			
		case (SectionState.inqueue):

			break;
			
		case (SectionState.inuse):
			
			// Clearing back makes the next inpool frame park the section exactly once.
			back = false;
		
			if(System_manager.Reference.stopsections == false)
			{
				if(SectionSpawn.current_type == SectionType.stright)
				{
					transform.Translate(0, 0,(-System_manager.Reference.move_speed * Time.deltaTime));
		
					// Each frame x closes curvesmooth times deltaTime of its gap to the camera; at
					// 0.2 and 60 fps that is about 0.33 percent.
					transform.position = new Vector3(Mathf.Lerp(transform.position.x,Camera.main.transform.position.x, curvesmooth * Time.deltaTime), 
					                                 transform.position.y, transform.position.z);
					
					transform.rotation = Quaternion.Lerp(transform.rotation ,Quaternion.Euler(0,0,0), curvesmooth * Time.deltaTime);
				}
				
				
				if(SectionSpawn.current_type == SectionType.right )
				{
					transform.Translate(0, 0,(-System_manager.Reference.move_speed * Time.deltaTime));
					// Yaw rate is move_speed times 0.0676 degrees per second, so a speed of 100
					// turns 6.76 degrees per second; left uses the negative rate.
					transform.Rotate(0,System_manager.Reference.move_speed * Time.deltaTime * 0.0676f,0);
					
				}
				
				if(SectionSpawn.current_type == SectionType.left )
				{	
					transform.Translate(0, 0,(-System_manager.Reference.move_speed * Time.deltaTime));
					transform.Rotate(0, System_manager.Reference.move_speed * Time.deltaTime * -0.0676f, 0);
					
				}		
			}

			break;
			
		}
	}
}
