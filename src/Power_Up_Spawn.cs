/*
 * Places pooled power-ups into level sections. Awake caches the Power_Up_item of each object in
 * powerups. SpawnPowerUpForThree puts one at the power_up_spwan point of each of the first three
 * queued sections, and SpawnPowerUpForNext puts one in the third. A chosen power-up is marked in
 * use and parented to its section so it moves with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Power_Up_Spawn : MonoBehaviour {

	public static Power_Up_Spawn Reference;
	public List<GameObject> powerups = new List<GameObject>();
	public List<Power_Up_item> powerupscript = new List<Power_Up_item>();
	public int numofp;


	void Awake(){
		Reference = this;
		numofp = powerups.Count;
		for(int i = 0 ; i < numofp ; i++){
			powerupscript.Add(powerups[i].GetComponent<Power_Up_item>());
		}
	}

	public void SpawnPowerUpForThree(){
		List<Transform> spawn_points = new List<Transform>();
		for(int i = 0 ; i < 3 ; i++){
			spawn_points.Add(SectionSpawn.Reference.queuesects[i].transform.FindChild("power_up_spwan"));
		}

		for(int i = 0 ; i < 3 ; i++){
			// Only slots 0 to 2 are drawn here, and the draw repeats until a free one comes up.
			int level = Random.Range(0,3);
			while(powerupscript[level].mystate == pu_state.inuse){
				level = Random.Range(0,3);
				if(powerupscript[level].mystate != pu_state.inuse){
					continue;
				}
			}



			powerupscript[level].mystate = pu_state.inuse;
			powerups[level].transform.position = spawn_points[i].transform.position;
			powerups[level].transform.parent = SectionSpawn.Reference.queuesects[i].transform;
			powerupscript[level].back = false;
		


		}
	}

	public void SpawnPowerUpForNext(){
		GameObject section = SectionSpawn.Reference.queuesects[2];
		Transform spawn_point = section.transform.FindChild("power_up_spwan");
		int level  ;
		// Kill count widens the range, since the upper bound is excluded. Under 5 kills gives
		// slots 0–2, 5–6 gives 0–3, 7 gives 0–4, and 8 or more gives 0–5.
		if(System_manager.Reference.temp_current_kill < 5){
			level = Random.Range(0,3);
		}else if(System_manager.Reference.temp_current_kill < 7){
			level = Random.Range(0,4);
		}else if(System_manager.Reference.temp_current_kill < 8){
			level = Random.Range(0,5);
		}else{
			level = Random.Range(0,6);
		}

		while(powerupscript[level].mystate == pu_state.inuse){
			if(System_manager.Reference.temp_current_kill < 5){
				level = Random.Range(0,3);
			}else if(System_manager.Reference.temp_current_kill < 7){
				level = Random.Range(0,4);
			}else if(System_manager.Reference.temp_current_kill < 8){
				level = Random.Range(0,5);
			}else{
				level = Random.Range(0,6);
			}
		}
		
		
	
			powerupscript[level].mystate = pu_state.inuse;
			powerups[level].transform.position = spawn_point.transform.position;
			powerups[level].transform.parent = section.transform;
			powerupscript[level].back = false;

	}
}
