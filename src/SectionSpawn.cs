/*
 * Keeps a fixed pool of track sections and a queue of three distinct free ones drawn at random.
 * Awake publishes the singleton and caches each pool entry's Section_move, and Start fills the
 * queue. Each frame Update publishes the front section and its type, and chains queue entries 1
 * and 2 behind the "sectionend" child of the entry before them. EndPoint drives the cycle by
 * calling RemoveFromQueue, then SpawnNew, then GetQueueScript. queuesects and queue_sect_script
 * must stay index-aligned.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Read each frame by Section_move through current_type to choose straight, right-turn or left-turn
/// motion.
/// </summary>
public enum SectionType {stright,left,right};

public class SectionSpawn : MonoBehaviour 
{

	public static SectionSpawn Reference;

	/// <summary>
	/// Parallel lists: pool_sect_script[i] is the Section_move on poolsects[i], and likewise for
	/// the queue lists.
	/// </summary>
	public List<GameObject> poolsects = new List<GameObject>();
	public List<GameObject> queuesects = new List<GameObject>();
	public List<Section_move> pool_sect_script = new List<Section_move>();
	public List<Section_move> queue_sect_script = new List<Section_move>();


	/// <summary>
	/// Upper bound for Random.Range, which excludes it for ints, so with 6 sections picks fall in 0
	/// to 5.
	/// </summary>
	public int numOfp;

	public static Section_move current_section;
	public GameObject startsectionend;
	/// <summary>
	/// Endpoints of queue entries 0 and 1; they are recomputed whenever the front of the queue
	/// changes.
	/// </summary>
	private GameObject sec0Last;
	private GameObject sec1Last;

	public static SectionType current_type;



	void Awake()
	{
		Reference = this;
		GetPoolScript();
	}

	void Start () 
	{
		StartAddSect();
	}


	void Update () 
	{


		if(queuesects.Count > 0)
		{
			current_section = queue_sect_script[0];
			current_type = current_section.Type;

			// Entry 1 is placed 5 units back in z from entry 0's end and takes its rotation, so
			// the sections join end to start.
			queuesects[1].transform.position = new Vector3(sec0Last.transform.position.x, sec0Last.transform.position.y, sec0Last.transform.position.z - 5);
			queuesects[1].transform.rotation = sec0Last.transform.rotation;

			if(queuesects.Count > 2)
			{
				queuesects[2].transform.position = new Vector3(sec1Last.transform.position.x, sec1Last.transform.position.y, sec1Last.transform.position.z - 5);				
				queuesects[2].transform.rotation = sec1Last.transform.rotation;
				
			}
		}	
	}

	void GetPoolScript()
	{
		pool_sect_script.Clear();
		numOfp = poolsects.Count;
		
		for(int i = 0; i<numOfp; i =i+1)
		{
			pool_sect_script.Add(poolsects[i].GetComponent<Section_move>());
		}
	}

	public void GetQueueScript()
	{	
		queue_sect_script.Clear();
		numOfp = poolsects.Count;
		
		// Rebuilds exactly three scripts, so queuesects must hold at least three entries when this
		// runs.
		for(int i = 0; i<3;i = i+1)
		{
			queue_sect_script.Add(queuesects[i].GetComponent<Section_move>());
		}
	}

	public void StartAddSect()
	{
		for(int r = 0; r<3;r=r+1)
		{
			// The pool must hold at least three free sections or these loops never end.
			int selectone = Random.Range(0, numOfp);
			// A pick is retried until it is both inpool and not already queued, so the three
			// queued sections are distinct.
			while(pool_sect_script[selectone].ThisSecState != SectionState.inpool || queuesects.Contains(poolsects[selectone]))
			{
				selectone = Random.Range(0, numOfp);
				if(pool_sect_script[selectone].ThisSecState == SectionState.inpool && queuesects.Contains(poolsects[selectone])==false)
				{
					break;
				}
			}
			queuesects.Add(poolsects[selectone]);
		}

		GetQueueScript();

		// Marking them inqueue keeps later picks off them and leaves them still until one becomes
		// inuse.
		queue_sect_script[0].ThisSecState = SectionState.inqueue;
		queue_sect_script[1].ThisSecState = SectionState.inqueue;
		queue_sect_script[2].ThisSecState = SectionState.inqueue;

		// Runs after the queue is filled, since it reads entries 0 and 1.
		SortStartAdd();

		// Circuits and power-ups are spawned only once the three sections are in place.
		Circuit_Spawn.Reference.SpawnCircuitsForThree();
		Power_Up_Spawn.Reference.SpawnPowerUpForThree();
	}



	void SortStartAdd()
	{
		sec0Last = GetLastEndpoint(queuesects[0]);
		sec1Last = GetLastEndpoint(queuesects[1]);



		queuesects[0].transform.position = startsectionend.transform.position;
	}



	public void RemoveFromQueue(GameObject me)
	{
		// Drops the front of both lists together so their indices stay aligned.
		queuesects.RemoveAt(0);
		queue_sect_script.RemoveAt(0);
	}


	public void SpawnNew()
	{
		int selectone = Random.Range(0, numOfp);
		while(pool_sect_script[selectone].ThisSecState != SectionState.inpool || queuesects.Contains(poolsects[selectone]))
		{
			selectone = Random.Range(0, numOfp);
			if(pool_sect_script[selectone].ThisSecState == SectionState.inpool && queuesects.Contains(poolsects[selectone])==false)
			{
				break;
			}
		}


		queuesects.Add(poolsects[selectone]);
	
		// After RemoveFromQueue two entries remain, so the new section lands at index 2 and its
		// script is appended at the matching index.
		queue_sect_script.Add(queuesects[2].GetComponent<Section_move>());

		queue_sect_script[2].ThisSecState = SectionState.inqueue;


		// The front changed, so both endpoints that Update chains against are refreshed.
		sec0Last = GetLastEndpoint(queuesects[0]);
		sec1Last = GetLastEndpoint(queuesects[1]);


		Circuit_Spawn.Reference.SpawnCircuitsForNext();
		Power_Up_Spawn.Reference.SpawnPowerUpForNext();
	}

	public GameObject GetLastEndpoint(GameObject sec)
	{
		// Looks only among the section's direct children for one named "sectionend".
		return sec.transform.FindChild("sectionend").gameObject;
	}

}
