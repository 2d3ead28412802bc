/*
 * Mirrors the saved options on the options page every frame. Each on/off pair shows index 1 when
 * the setting is on and index 0 when it is off, and the sensitivity arrows switch at the ends of
 * the range. Start also logs the page view.
 */
using UnityEngine;

public class Option_control : MonoBehaviour {

	public GameObject[] music_b;
	public GameObject[] sfx_b;

	public GameObject[] tut_b;

	public GameObject [] sen_down, sen_up;
	public UILabel sen_label;

	// Use this for initialization
	void Start () {
		if(GoogleAnalytics.instance){
            GoogleAnalytics.instance.StartCoroutine("LogScreen", "Option_Page");
        }
	}
	
	// Update is called once per frame
	void Update () {

		// Sensitivity ranges from 1 to 5, and its bounds are enforced by option_buttons.
		sen_label.text = PersistantGameData.Sensitivity.ToString() ;

		// At 1 only the down pair changes, and at 5 only the up pair; the other pair keeps
		// whatever the middle branch last set.
		if(PersistantGameData.Sensitivity == 1){

			sen_down[0].SetActive(true);
			sen_down[1].SetActive(false);

		}else if(PersistantGameData.Sensitivity == 5 ){

			sen_up[0].SetActive(true);
			sen_up[1].SetActive(false);
			
		}else {

			sen_down[0].SetActive(false);
			sen_down[1].SetActive(true);

			sen_up[0].SetActive(false);
			sen_up[1].SetActive(true);
			
		}


		if(PersistantGameData.MusicStatus){
			music_b[0].SetActive(false);
			music_b[1].SetActive(true);
		}
		else{
			music_b[0].SetActive(true);
			music_b[1].SetActive(false);
		}
		
		if(PersistantGameData.SFXStatus){
			sfx_b[0].SetActive(false);
			sfx_b[1].SetActive(true);
		}
		else{
			sfx_b[0].SetActive(true);
			sfx_b[1].SetActive(false);
		}
	
		if(PersistantGameData.TutorialStatus){
			
			tut_b[0].SetActive(false);
			tut_b[1].SetActive(true);
		}
		else{
			tut_b[0].SetActive(true);
			tut_b[1].SetActive(false);
		}
	}
}
