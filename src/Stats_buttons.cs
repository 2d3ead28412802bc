/*
 * Runs the stats reset dialog. Reset shows the confirm panel and hides back and reset; yes wipes
 * all PlayerPrefs and reinitialises the data; no only closes the panel.
 */
using UnityEngine;

public class Stats_buttons : MonoBehaviour {

	public enum sbutton_type{
		
		reset,
		yes,
		no,
	};
	public sbutton_type sb_info;

	public GameObject message_panel,back,reset;

	void OnClick(){
		Music_SFX.Reference.MenuSound(1,false);
		switch(sb_info){
		case sbutton_type.reset:
			message_panel.SetActive(true);
			back.SetActive(false);
			reset.SetActive(false);

			break;
		case sbutton_type.yes:

			PlayerPrefs.DeleteAll();
			PersistantGameData.Intitalize();
			message_panel.SetActive(false);
			back.SetActive(true);
			reset.SetActive(true);
			break;
		case sbutton_type.no:
			message_panel.SetActive(false);
			back.SetActive(true);
			reset.SetActive(true);
			break;
		}
	}
}
