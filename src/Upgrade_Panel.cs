/*
 * Draws one upgrade row every frame from the saved level of the stat chosen by p_type. Duration
 * rows light one point per level above 1 and show the buy button for the current level. The
 * shield-count row shows the count in a label with a two-state button. Level_Up_Button changes the
 * saved values, and this panel picks up the change on its next Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class Upgrade_panel : MonoBehaviour {
	public Transform on_parents;
	public Transform off_parents;
	public Transform buttons_parents;
	public panel_info p_type;
	public UILabel shield_num;
	
	/// <summary>
	/// Filled in Start from the children of the matching parent Transforms, in hierarchy order.
	/// </summary>
	public List<GameObject> on_points = new List<GameObject>();
	public List<GameObject> off_points = new List<GameObject>();
	public List<GameObject> buttons = new List<GameObject>();
	
	/// <summary>
	/// Overwritten from saved data each Update; 1 is only the value before the first frame.
	/// </summary>
	public int mylevel = 1;
	
	// Use this for initialization
	void Start () 
	{
		// Logs the Upgrade_Page screen only when an analytics instance exists.
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.StartCoroutine("LogScreen","Upgrade_Page");
		}
		
		// The shield-count row has no points, so its point lists stay unfilled and are never read.
		if(p_type != panel_info.shield_num)
		{
			foreach(Transform Points in on_parents)
			{

					on_points.Add(Points.gameObject);		


			}
			
			foreach(Transform Points in off_parents)
			{
				off_points.Add(Points.gameObject);	
			}
		}
		
		// Duration rows need six buttons; the count row needs two.
		foreach(Transform Points in buttons_parents)
		{
			buttons.Add(Points.gameObject);	
		}
		
	}
	
	void Update()
	{
		switch(p_type)
		{
		// Each row reads the same field that Level_Up_Button raises for the matching pu_type.
		case panel_info.shield_duration:
			mylevel = PersistantGameData.ShieldDuration;
			break;
		case panel_info.dual_gun:
			mylevel = PersistantGameData.DualGunsDuration;
			break;
		case panel_info.shield_num:
			mylevel = PersistantGameData.ShieldAmount;
			break;
		case panel_info.magnet:
			mylevel = PersistantGameData.MagnetDuration;
			break;
		case panel_info.extreme:
			mylevel = PersistantGameData.ExtremeDuration;
			break;
		case panel_info.multi:
			mylevel = PersistantGameData.MultiplierDuration;
			break;
		}
		
		if(p_type != panel_info.shield_num)
		{
			// Level L from 1 to 6 turns on on_points 0 to L-2 and off_points L-1 to 4, and shows
			// only buttons[L-1]. For example, level 3 lights points 0 and 1, leaves 2 to 4 dark
			// and shows buttons[2]. Each point list needs five entries.
			switch(mylevel)
			{
			case 1:
				on_points[0].SetActive(false);
				on_points[1].SetActive(false);
				on_points[2].SetActive(false);
				on_points[3].SetActive(false);
				on_points[4].SetActive(false);
				off_points[0].SetActive(true);
				off_points[1].SetActive(true);
				off_points[2].SetActive(true);
				off_points[3].SetActive(true);
				off_points[4].SetActive(true);
				buttons[0].SetActive(true);
				buttons[1].SetActive(false);
				buttons[2].SetActive(false);
				buttons[3].SetActive(false);
				buttons[4].SetActive(false);
				buttons[5].SetActive(false);
				break;
			case 2:
				on_points[0].SetActive(true);
				on_points[1].SetActive(false);
				on_points[2].SetActive(false);
				on_points[3].SetActive(false);
				on_points[4].SetActive(false);
				off_points[0].SetActive(false);
				off_points[1].SetActive(true);
				off_points[2].SetActive(true);
				off_points[3].SetActive(true);
				off_points[4].SetActive(true);
				buttons[0].SetActive(false);
				buttons[1].SetActive(true);
				buttons[2].SetActive(false);
				buttons[3].SetActive(false);
				buttons[4].SetActive(false);
				buttons[5].SetActive(false);
				break;
			case 3:
				on_points[0].SetActive(true);
				on_points[1].SetActive(true);
				on_points[2].SetActive(false);
				on_points[3].SetActive(false);
				on_points[4].SetActive(false);
				off_points[0].SetActive(false);
				off_points[1].SetActive(false);
				off_points[2].SetActive(true);
				off_points[3].SetActive(true);
				off_points[4].SetActive(true);
				buttons[0].SetActive(false);
				buttons[1].SetActive(false);
				buttons[2].SetActive(true);
				buttons[3].SetActive(false);
				buttons[4].SetActive(false);
				buttons[5].SetActive(false);
				break;
			case 4:
				on_points[0].SetActive(true);
				on_points[1].SetActive(true);
				on_points[2].SetActive(true);
				on_points[3].SetActive(false);
				on_points[4].SetActive(false);
				off_points[0].SetActive(false);
				off_points[1].SetActive(false);
				off_points[2].SetActive(false);
				off_points[3].SetActive(true);
				off_points[4].SetActive(true);
				buttons[0].SetActive(false);
				buttons[1].SetActive(false);
				buttons[2].SetActive(false);
				buttons[3].SetActive(true);
				buttons[4].SetActive(false);
				buttons[5].SetActive(false);
				break;
			case 5:
				on_points[0].SetActive(true);
				on_points[1].SetActive(true);
				on_points[2].SetActive(true);
				on_points[3].SetActive(true);
				on_points[4].SetActive(false);
				off_points[0].SetActive(false);
				off_points[1].SetActive(false);
				off_points[2].SetActive(false);
				off_points[3].SetActive(false);
				off_points[4].SetActive(true);
				buttons[0].SetActive(false);
				buttons[1].SetActive(false);
				buttons[2].SetActive(false);
				buttons[3].SetActive(false);
				buttons[4].SetActive(true);
				buttons[5].SetActive(false);
				break;
			// Level 6 lights all five points and shows buttons[5]; Level_Up_Button does not stop
			// durations here, and a level outside 1 to 6 matches no case, so the row keeps
			// whatever was last shown.
			case 6:
				on_points[0].SetActive(true);
				on_points[1].SetActive(true);
				on_points[2].SetActive(true);
				on_points[3].SetActive(true);
				on_points[4].SetActive(true);
				off_points[0].SetActive(false);
				off_points[1].SetActive(false);
				off_points[2].SetActive(false);
				off_points[3].SetActive(false);
				off_points[4].SetActive(false);
				buttons[0].SetActive(false);
				buttons[1].SetActive(false);
				buttons[2].SetActive(false);
				buttons[3].SetActive(false);
				buttons[4].SetActive(false);
				buttons[5].SetActive(true);
				break;
			}
		}
		else
		{
			//shield_num
			
			shield_num.text = mylevel.ToString();
			
			// 99 matches the cap in Level_Up_Button, so buttons[1] replaces the buy button once no
			// more shields can be bought.
			if(PersistantGameData.ShieldAmount >= 99)
			{
				buttons[0].SetActive(false);
				buttons[1].SetActive(true);	
			}
			else
			{
				buttons[0].SetActive(true);
				buttons[1].SetActive(false);		
			}
		}
		
	}
}
