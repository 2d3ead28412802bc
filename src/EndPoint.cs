/*
 * When the Player-tagged collider leaves this trigger, the front section goes back to the pool, a
 * new one is queued, and the next front section starts moving.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour {

	public Section_move sec;

	void OnTriggerExit(Collider theCollision)
	{
		if(theCollision.gameObject.tag == "Player")
		{
			SectionSpawn.Reference.RemoveFromQueue(transform.parent.gameObject);

			sec.ThisSecState = SectionState.inpool;
			
			SectionSpawn.Reference.SpawnNew();
						
			SectionSpawn.Reference.queue_sect_script[0].ThisSecState = SectionState.inuse;

			SectionSpawn.Reference.GetQueueScript();


		}

	}
}
