/*
 * Returns to the circuit_chaser scene with time running and retry off, then saves items and
 * settings.
 */
using UnityEngine;

public class Back_button : MonoBehaviour {
	public GameObject loader_obj;

	void OnClick(){
		loader_obj.SetActive(true);
		Music_SFX.Reference.MenuSound(1,false);
		Time.timeScale = 1;
		System_manager.retry = false;
		Application.LoadLevel("circuit_chaser");
		
		PersistantGameData.SaveItems();
		
		PersistantGameData.SaveSettings();

	}
}
