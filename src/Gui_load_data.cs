using UnityEngine;

/// <summary>
/// Makes sure saved data is set up when this scene starts.
/// </summary>
public class Gui_load_data : MonoBehaviour {

	// Use this for initialization
	void Start () {

		PersistantGameData.CheckFirst();
	}
	
	// Update is called once per frame
	void Update () {
	}

}
