/*
 * Logs the stats page view on start and rewrites the six lifetime stat labels from
 * PersistantGameData every frame, so they show a reset right away.
 */
using UnityEngine;

public class Stats_menu : MonoBehaviour {

	public UILabel distance_tra, BestDis, Enemy_kill,Most_Enemy_kill, Most_circuit, NOP;

	// Use this for initialization
	void Start () {
		if(GoogleAnalytics.instance){
            GoogleAnalytics.instance.StartCoroutine("LogScreen", "Stats_Page");
        }
	}
	
	// Update is called once per frame
	void Update () {
	
		distance_tra.text = PersistantGameData.DistanceTravelled.ToString();

		BestDis.text = PersistantGameData.BestDistance.ToString();
		
		Enemy_kill.text = PersistantGameData.EnemiesKilled.ToString();
		
		Most_Enemy_kill.text = PersistantGameData.MostEnemiesKilled.ToString();
		
		Most_circuit.text = PersistantGameData.MostCircuit.ToString();
		
		NOP.text = PersistantGameData.NumberOfPlays.ToString();

	}
}
