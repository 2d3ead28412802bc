/*
 * Turns on enemy spawning when the player enters this trigger.
 */
using UnityEngine;

public class EnemySpawnTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider hit) 
	{
		if(hit.tag == "Player")
		{
			EnemySpawn.Reference.okay_to_spawn = true;
		}
	}
}
