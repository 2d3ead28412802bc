/*
 * While the camera is instatic, the Player entering this trigger sets this section moving and
 * switches the camera to stopped.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour {

	public SectionSpawn SS;
	public Section_move sec;

	void OnTriggerEnter(Collider theCollision)
	{
		if(CameraMove.Reference.CameraState == CamState.instatic && theCollision.gameObject.tag == "Player")
		{
			sec.ThisSecState = SectionState.inuse;

			CameraMove.Reference.CameraState = CamState.stopped;
		}
	}


}
