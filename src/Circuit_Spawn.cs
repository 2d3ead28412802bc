/*
 * Pools collectible circuits. Awake records every child of cricuit_pool_parent with its start
 * position. The two spawn methods move free circuits onto points under circuit_group_1 and
 * circuit_group_2 of queued sections, and the SpendBackToPool methods free one again. Update moves
 * each freed circuit back home once, animates circuits in use, and pulls them toward the player
 * under the magnet or extreme power-up. numOf_inpool is kept as a running count by those same
 * steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// inuse means placed in a section; inpool means free for the spawners.
/// </summary>
public enum ThisCircuitState
{
	inuse,
	inpool
	
}

/// <summary>
/// One pooled circuit. back becomes true once Update has moved it to inpoolPos and is cleared each
/// time it is spawned.
/// </summary>
[System.Serializable]
public class CircuitStruct
{
	public GameObject cricuit_pool;
	public ThisCircuitState circuitstate;	
	public Vector3 inpoolPos;
	public bool back;
}

/// <summary>
/// A spawn point paired with the circuit group object that becomes the circuit's parent.
/// </summary>
[System.Serializable]
public class SpanwPoint
{
	public GameObject sections;
	public Transform points;
}

public class Circuit_Spawn : MonoBehaviour {

	public static Circuit_Spawn Reference;
	public Transform cricuit_pool_parent;
	public List<CircuitStruct> circuits = new List<CircuitStruct>();
	public List<SpanwPoint> points = new List<SpanwPoint>();
	public List<SpanwPoint> Nextpoints = new List<SpanwPoint>();
	public List<MeshRenderer> circuit_render = new List<MeshRenderer>();

	private int numOfcircuit_poolobj;
	private int numOfspawnPoint;
	public int numOf_inpool;
	public GameObject spark_particle;
	private GameObject player;

	public Material green;
	public Material red;

	void Awake(){
		Reference = this;
		foreach(Transform gear in cricuit_pool_parent){
			CircuitStruct circuit = new CircuitStruct();
			circuit.cricuit_pool = gear.gameObject;
			circuit.inpoolPos = gear.position;
			circuit.circuitstate = ThisCircuitState.inpool;
			circuit.back = false;
			circuits.Add(circuit);
		}
		numOfcircuit_poolobj = circuits.Count;
		for(int i = 0 ; i < numOfcircuit_poolobj ; i++ ){
			// Each pooled object needs circuit_prefab/Chipboard children, and circuit_render[i]
			// lines up with circuits[i].
			Transform child = circuits[i].cricuit_pool.transform.FindChild("circuit_prefab");
			circuit_render.Add(child.FindChild("Chipboard").GetComponent<MeshRenderer>());
		}

		player = GameObject.FindGameObjectWithTag("Player");

	}

	void Update(){

		for(int i = 0 ; i < numOfcircuit_poolobj ; i++){
			if(circuits[i].circuitstate == ThisCircuitState.inpool){
				if(!circuits[i].back){
					circuits[i].cricuit_pool.transform.position = circuits[i].inpoolPos;
					circuits[i].cricuit_pool.transform.parent = cricuit_pool_parent;
					circuits[i].back = true;
				}


			}
			else if(circuits[i].cricuit_pool.transform.parent.parent.gameObject != SectionSpawn.Reference.queuesects[2]){
				circuits[i].cricuit_pool.transform.animation.Play("circuit");
				if(Player_Power_Up.Reference.Current_PU == PPU_info.magnet){
					if(Vector3.Distance(circuits[i].cricuit_pool.transform.position , player.transform.position) <= 60f){
						// Only circuits still ahead of the player in z are pulled, at up to 300
						// units per second.
						if(circuits[i].cricuit_pool.transform.position.z > player.transform.position.z){
							circuits[i].cricuit_pool.transform.position = Vector3.MoveTowards(circuits[i].cricuit_pool.transform.position , 
							                                                                  player.transform.position
							                                                                  , 300f * Time.deltaTime);
						}
					}
				}
				// Extreme doubles the pull radius to 120. A circuit that comes within 10 units is
				// collected: it is added to the game's circuit total, plays player sound 0 and is
				// freed.
				if(Player_Power_Up.Reference.Current_PU == PPU_info.extreme){
					if(Vector3.Distance(circuits[i].cricuit_pool.transform.position , player.transform.position) <= 120f){
						if(circuits[i].cricuit_pool.transform.position.z > player.transform.position.z){
							circuits[i].cricuit_pool.transform.position = Vector3.MoveTowards(circuits[i].cricuit_pool.transform.position , 
							                                                                  player.transform.position
							                                                                  , 300f * Time.deltaTime);
							if(Vector3.Distance(circuits[i].cricuit_pool.transform.position , player.transform.position) <= 10f){
								spark_particle.transform.position = player.transform.position;
								StartCoroutine("PlaySpark");
								PersistantGameData.Reference.CircuitAmountCurrentGame++;
							
								Music_SFX.Reference.PlayerSound(0,false);
								circuits[i].circuitstate = ThisCircuitState.inpool;
								numOf_inpool++;
							}
						}
					}
				}

			}
			else{
				circuits[i].cricuit_pool.transform.animation.Stop();
			}

		}



	}

	public void SpawnCircuitsForThree(){
		List<GameObject> grid_secs = SectionSpawn.Reference.queuesects;
		// Covers only the first three queued sections. Sections with either obstacle name have no
		// circuit groups and are skipped.
		for(int i = 0 ; i < 3 ; i++){
			if(grid_secs[i].name != "Level_Section_obstacle_blades" && grid_secs[i].name !="Level_Section_obstacle_thrusters"){

				Transform circuit_group_one = grid_secs[i].transform.FindChild("circuit_group_1");
				Transform circuit_group_two = grid_secs[i].transform.FindChild("circuit_group_2");
				foreach(Transform points in circuit_group_one){
					SpanwPoint point = new SpanwPoint();
					point.points = points;
					point.sections = circuit_group_one.gameObject;
					this.points.Add(point);
				}
				foreach(Transform points in circuit_group_two){
					SpanwPoint point = new SpanwPoint();
					point.points = points;
					point.sections = circuit_group_two.gameObject;
					this.points.Add(point);
				}
			}
		}
		// Points are matched to circuits by index, so point i gets circuit i only if that circuit
		// is free.
		numOfspawnPoint = points.Count;
		for(int i = 0 ; i < numOfspawnPoint ; i ++){
			if(circuits[i].circuitstate != ThisCircuitState.inuse){
				circuits[i].cricuit_pool.transform.position = points[i].points.position;
				circuits[i].cricuit_pool.transform.parent = points[i].sections.transform;
				circuits[i].circuitstate = ThisCircuitState.inuse;
				circuits[i].back = false;
				numOf_inpool--;
			}
		}		


		

	}

	/// <summary>
	/// Fills the newest section with 9 circuits; an obstacle section has no points and gets none.
	/// </summary>
	public void SpawnCircuitsForNext(){
		GameObject grid_secs = SectionSpawn.Reference.queuesects[2];
		Nextpoints.Clear();

		if(grid_secs.name != "Level_Section_obstacle_blades" && grid_secs.name !="Level_Section_obstacle_thrusters"){
			Transform circuit_group_one = grid_secs.transform.FindChild("circuit_group_1");
			Transform circuit_group_two = grid_secs.transform.FindChild("circuit_group_2");
			foreach(Transform points in circuit_group_one){
				SpanwPoint point = new SpanwPoint();
				point.points = points;
				point.sections = circuit_group_one.gameObject;
				Nextpoints.Add(point);
			}
			foreach(Transform points in circuit_group_two){
				SpanwPoint point = new SpanwPoint();
				point.points = points;
				point.sections = circuit_group_two.gameObject;
				Nextpoints.Add(point);
			}

		}

		// Fills at most 9 points, or fewer if the section has fewer. Circuits are chosen at
		// random, and j is redrawn whenever it lands on one already in use.
		int i = 0 ;
		int j = Random.Range(0, numOfcircuit_poolobj);
		while(i != 9 && i < Nextpoints.Count){
			if(circuits[j].circuitstate != ThisCircuitState.inuse){
				circuits[j].cricuit_pool.transform.position = Nextpoints[i].points.position;
				circuits[j].cricuit_pool.transform.parent = Nextpoints[i].sections.transform;
				circuits[j].circuitstate = ThisCircuitState.inuse;
				circuits[j].back = false;
				numOf_inpool--;
				i++;
			}
			else{
				j = Random.Range(0, numOfcircuit_poolobj);
			}
		}


	}

	/// <summary>
	/// Frees the matching circuit and places the spark 10 units lower in z than it. Update then
	/// moves the circuit home.
	/// </summary>
	public void SpendBackToPool(GameObject hittedone){
		for(int i = 0 ; i < numOfcircuit_poolobj ; i++){
			if(circuits[i].cricuit_pool.transform.gameObject == hittedone){
				spark_particle.transform.position = circuits[i].cricuit_pool.transform.position + new Vector3(0,0,-10f);
				StartCoroutine("PlaySpark");
				circuits[i].circuitstate = ThisCircuitState.inpool;
				numOf_inpool++;
			}
		}
	}

	public void SpendBackToPoolCamera(GameObject hittedone){
		for(int i = 0 ; i < numOfcircuit_poolobj ; i++){
			if(circuits[i].cricuit_pool.transform.gameObject == hittedone){
				circuits[i].circuitstate = ThisCircuitState.inpool;
				numOf_inpool++;
			}
		}

	}




	/// <summary>
	/// Turns spark emission on for 0.8 seconds. Overlapping calls each turn it off when their own
	/// wait ends.
	/// </summary>
	public IEnumerator PlaySpark(){
		spark_particle.particleSystem.enableEmission = true;
		yield return new WaitForSeconds(0.8f);
		spark_particle.particleSystem.enableEmission = false;
	}

	public void Green_Circuit(){
		for(int i = 0 ; i < numOfcircuit_poolobj ; i++){
			circuit_render[i].material = green;
		}
	}
	public void Red_Circuit(){
		for(int i = 0 ; i < numOfcircuit_poolobj ; i++){
			circuit_render[i].material = red;
		}
	}



}
