/*
 * Skin shop: each Skin_Panel shows the buy, equipped or unequipped control for one skin slot from
 * its saved status every frame. Skin_Button clicks change that status, charge 2000 circuits for a
 * purchase, and save.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skin_Button : MonoBehaviour {
	public int my_index;
	public SkinStatus mytype;

	void OnClick()
	{
        Music_SFX.Reference.MenuSound(1,false);
		switch(mytype)
		{
		// Acts on the button's configured mytype, not the slot's live status; buying unequips
		// every equipped slot in 0 to 5, so only one stays equipped.
		case SkinStatus.notbought:
			if(PersistantGameData.CircuitAmountOwned >= 2000)
			{
				
				PersistantGameData.CircuitAmountOwned -=2000;
				for(int i =0; i <= 5;i++)
				{
					if(PersistantGameData.Skins[i] == SkinStatus.equip)
					{
						PersistantGameData.Skins[i] = SkinStatus.unequip;
					}
				}
				PersistantGameData.Skins[my_index] = SkinStatus.equip;
			}
			break;
			
		case SkinStatus.unequip:
			for(int i =0; i <= 5;i++)
			{
				if(PersistantGameData.Skins[i] == SkinStatus.equip)
				{
					PersistantGameData.Skins[i] = SkinStatus.unequip;
				}
			}
			PersistantGameData.Skins[my_index] = SkinStatus.equip;
			break;
			
		case SkinStatus.equip:
			// For slot 0 this sets unequip and then equip again, so the default skin cannot be
			// unequipped.
			PersistantGameData.Skins[my_index] = SkinStatus.unequip;
			PersistantGameData.Skins[0] = SkinStatus.equip;  // default skin if none is equipped
			break;
		}
		PersistantGameData.SaveItems();
	}
}

public class Skin_Panel : MonoBehaviour {
	public Transform button_parent;
	public GameObject tick;
	public int my_index;
	List<GameObject> buttons = new List<GameObject>();
	// Use this for initialization
	void Start () {
	
		// Children are taken in hierarchy order; Update needs at least three.
		foreach(Transform trans in button_parent)
		{	
			buttons.Add(trans.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// notbought shows child 0, unequip shows child 2, and equip shows child 1 plus the tick.
		switch(PersistantGameData.Skins[my_index])
		{
		case SkinStatus.notbought:
			buttons[0].SetActive(true);
			buttons[1].SetActive(false);
			buttons[2].SetActive(false);
			tick.SetActive(false);
			break;	
		case SkinStatus.unequip:
			buttons[0].SetActive(false);
			buttons[1].SetActive(false);
			buttons[2].SetActive(true);
			tick.SetActive(false);
			break;
		case SkinStatus.equip:
			buttons[0].SetActive(false);
			buttons[1].SetActive(true);
			buttons[2].SetActive(false);
			tick.SetActive(true);
			break;
		}
		
	}
}
