/*
 * Moves the five mines onto one of five preset layouts built from the sets transforms. Enemy picks
 * random_set from 0 to 4 and clears sorted when the mine group returns to the pool. The next
 * Update applies the chosen layout once and sets sorted again. Because both fields are static, one
 * choice is shared by all instances, and the first instance to run after a reset is the one that
 * applies it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mine_Position : MonoBehaviour 
{
	/// <summary>
	/// Needs at least nine entries, because the layouts use indices 0 to 8.
	/// </summary>
	public List<Transform> sets = new List<Transform>();
	/// <summary>
	/// The layouts place exactly five mines, indices 0 to 4.
	/// </summary>
	public GameObject[] mines;
	public Enemy enemy_script;
	
	public static int random_set;
	public static bool sorted;
	
	// Update is called once per frame
	void Update () 
	{
		// A random_set outside 0 to 4 matches no case, and nothing moves.
		switch (random_set) 
		{
			case 0:
				// Positions are written once, and later frames leave the mines where they were put
				// until the next reset.
				if(sorted == false)
				{
					
					 mines[0].transform.position = sets[4].position;
					 mines[1].transform.position = sets[0].position;
					 mines[2].transform.position = sets[2].position;
					 mines[3].transform.position = sets[6].position;
					 mines[4].transform.position = sets[8].position;
					 sorted = true;
				}
			break;
			case 1:
				if(sorted == false)
				{
					 mines[0].transform.position = sets[2].position;
					 mines[1].transform.position = sets[0].position;
					 mines[2].transform.position = sets[1].position;
					 mines[3].transform.position = sets[5].position;
					 mines[4].transform.position = sets[8].position;
					 sorted = true;
				}
			break;
			case 2:
				if(sorted == false)
				{
					 mines[0].transform.position = sets[4].position;
					 mines[1].transform.position = sets[6].position;
					 mines[2].transform.position = sets[7].position;
					 mines[3].transform.position = sets[1].position;
					 mines[4].transform.position = sets[2].position;
					 sorted = true;
				}
			break;
			case 3:
				if(sorted == false)
				{
					 mines[0].transform.position = sets[4].position;
					 mines[1].transform.position = sets[6].position;
					 mines[2].transform.position = sets[7].position;
					 mines[3].transform.position = sets[1].position;
					 mines[4].transform.position = sets[2].position;
					 sorted = true;
				}
			break;
			case 4:
				if(sorted == false)
				{
					 mines[0].transform.position = sets[4].position;
					 mines[1].transform.position = sets[0].position;
					 mines[2].transform.position = sets[3].position;
					 mines[3].transform.position = sets[5].position;
					 mines[4].transform.position = sets[2].position;
					 sorted = true;
				}
			break;
		}
	}
}
