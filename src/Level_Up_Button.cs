/*
 * Handles a click on an upgrade buy button: plays menu sound 1, and if the owned circuits cover
 * myprice, raises the stat chosen by pu_type by one and deducts the price.
 */
using UnityEngine;
public class Level_Up_Button : MonoBehaviour {
	public panel_info pu_type;
	public int myprice;
	
	void OnClick()
	{
        Music_SFX.Reference.MenuSound(1, false);
		switch(pu_type)
		{
		case panel_info.shield_duration:
			if(PersistantGameData.CircuitAmountOwned >= myprice)
			{
				PersistantGameData.ShieldDuration +=1;
				PersistantGameData.CircuitAmountOwned -= myprice;
			}
			break;
		case panel_info.dual_gun:
			if(PersistantGameData.CircuitAmountOwned >= myprice)
			{
				PersistantGameData.DualGunsDuration +=1;
				PersistantGameData.CircuitAmountOwned -= myprice;
			}
			break;
		case panel_info.shield_num:
			// Only the shield count has a cap: purchases stop once ShieldAmount reaches 99, the
			// same value at which Upgrade_panel swaps its button.
			if(PersistantGameData.CircuitAmountOwned >= myprice && PersistantGameData.ShieldAmount < 99)
			{
				PersistantGameData.ShieldAmount +=1;
				PersistantGameData.CircuitAmountOwned -= myprice;
			}
			break;
		case panel_info.magnet:
			if(PersistantGameData.CircuitAmountOwned >= myprice)
			{
				PersistantGameData.MagnetDuration +=1;
				PersistantGameData.CircuitAmountOwned -= myprice;
			}
			break;
		case panel_info.extreme:
			if(PersistantGameData.CircuitAmountOwned >= myprice)
			{
				PersistantGameData.ExtremeDuration +=1;
				PersistantGameData.CircuitAmountOwned -= myprice;
			}
			break;
		case panel_info.multi:
			if(PersistantGameData.CircuitAmountOwned >= myprice)
			{
				PersistantGameData.MultiplierDuration +=1;
				PersistantGameData.CircuitAmountOwned -= myprice;
			}
			break;
		}
		// Saves on every click, even when nothing was bought; e.g. 500 owned and price 300 gives
		// level plus one and 200 left.
		PersistantGameData.SaveItems();
	}
}
