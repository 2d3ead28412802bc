using UnityEngine;

/// <summary>
/// Listens for Google's billing answers to the save-me purchase that the buy prompt starts; the answers
/// of either store end in SaveMeBought or SaveMeNotBought.
/// </summary>
public class GoogleIABEventListener : MonoBehaviour {

	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	}
	
	
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	
	void billingSupportedEvent()
	{
		GoogleIAB.purchaseProduct("com.welvavogames.circuitchaser.saveme5");
	}
	
	
	void purchaseSucceededEvent( string sku )
	{
		Debug.Log( "purchaseSucceededEvent: " + sku );
		SaveMeBought();
	}
	
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		SaveMeNotBought();
	}
	
	
	/// <summary>
	/// The pack holds 5 save-mes. A purchase from the run's buy prompt goes on at once through UseSaveMe,
	/// which spends one of them.
	/// </summary>
	public static void SaveMeBought()
	{
		PersistantGameData.SaveMeAmount += 5;
		PersistantGameData.SaveItems();
		In_Game_And_Pause.Reference.Hide_load_message();
		In_Game_And_Pause.Reference.buysaveme_obj.SetActive(false);
		
		if(In_Game_And_Pause.Reference.in_game_buy_saveme)
		{
			In_Game_And_Pause.Reference.in_game_buy_saveme = false;
			In_Game_And_Pause.Reference.StartCoroutine("UseSaveMe");
		}
	}
	
	
	/// <summary>
	/// The buy prompt stays, so its no still ends the run.
	/// </summary>
	public static void SaveMeNotBought()
	{
		In_Game_And_Pause.Reference.Hide_load_message();
	}
}
