/*
 * Shows the owned save-me and circuit counts every frame; a click plays a sound and opens
 * buy_circuits.
 */
using UnityEngine;

public class Top_right_bar : MonoBehaviour {

	public UILabel save_me, circuit;


	void Start () {
	
	}
	
	void Update () {
	
		save_me.text = PersistantGameData.SaveMeAmount.ToString();
		circuit.text = PersistantGameData.CircuitAmountOwned.ToString();
	
	}

	void OnClick(){

		Music_SFX.Reference.MenuSound(1,false);

		Application.LoadLevel("buy_circuits");
	}
}
