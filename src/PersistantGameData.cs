/*
 * Holds the saved game state in static fields and moves it to and from PlayerPrefs. CheckFirst
 * decides at launch whether to load saved values or seed the default skin states. LoadGame reads
 * every key, while SaveItems, SaveSettings and SaveStats each write one group of fields and flush
 * with PlayerPrefs.Save. A field changed in memory persists only if the save method covering its
 * group is called afterward. The per-run counters in the instance fields are not written by any of
 * these methods.
 */
using UnityEngine;
using System;

public class PersistantGameData : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Start; the static data does not depend on it.
	/// </summary>
	public static PersistantGameData Reference;
	
	
	 #region Persistant Data
  	
	/// <summary>
	/// Not a plain first-launch flag: CheckFirst loads saved data only when the stored FirstLaunch
	/// value is nonzero.
	/// </summary>
	public static bool FirstLaunch = true;
	public static int CircuitAmountOwned = 0;
	public static int SaveMeAmount = 2;
	public static bool TwitterLikeStatus = false;
	public static bool FacebookLikeStatus = false;
	public static bool FacebookShare = false;
	public static bool FacebookRecommend = false;
	
	public static int ShieldAmount = 2;
	public static int ShieldDuration = 1;
	public static int DualGunsDuration = 1;
	public static int MagnetDuration = 1;
	public static int ExtremeDuration = 1;
	public static int MultiplierDuration = 1;
	
	/// <summary>
	/// Status of skin slots 0 to 5, persisted as keys skin0 to skin5; Skin_Button keeps at most one
	/// slot equipped.
	/// </summary>
	public static SkinStatus[] Skins = new SkinStatus[6];
	
	
	public static bool MusicStatus = true;
	public static bool SFXStatus = true;
	public static bool TutorialStatus = true;
	public static int Sensitivity = 1; //every int means a distant config
	
	public static int DistanceTravelled = 0;
	public static int BestDistance = 0;
	public static int EnemiesKilled = 0;
	public static int MostEnemiesKilled = 0;
	public static int MostCircuit = 0;
	public static int NumberOfPlays = 0;
	public static int NumberOfPlays_forrate = 0;
	
	public static int BestScoreLocal = 0;
	public static int BestScoreFacebook = 0;
	
	public static bool RatedApp = false;
	
	
	
	#endregion
	
	#region Player Variables
	
	/// <summary>
	/// Per-run counters on the instance; none of the save or load methods touches them.
	/// </summary>
	public int DistanceCurrentGame;
	public int CircuitAmountCurrentGame;
	public int EnemiesKilledCurrentGame;
	public int PowerUpsCollectedCurrentGame;
	
	#endregion
	
	void Start () {
		
		Reference = this;
	
	}
	
	public static void CheckFirst()
	{
		// If the key is present but stored as 0, nothing loads and the field initializers stay in
		// effect.
		if(PlayerPrefs.HasKey("FirstLaunch"))
		{
			FirstLaunch = Convert.ToBoolean(PlayerPrefs.GetInt("FirstLaunch"));
			if(FirstLaunch)
			{
				print("NOT First Launch");
				LoadGame();	
			}
		}
		else
		{
			print("First Launch");
			TutorialStatus = true;
			// No saved data: slot 0 becomes the equipped default and slots 1 to 5 become
			// notbought; nothing is written to PlayerPrefs here.
			for(int i =1; i < Skins.Length; i++)
			{
				Skins[i] = SkinStatus.notbought;
			}
			Skins[0] = SkinStatus.equip;
		}
	}
	
	/// <summary>
	/// Resets every persisted field except FirstLaunch to the same values as the field
	/// initializers, in memory only; a save method must follow for the reset to persist.
	/// </summary>
	public static void Intitalize()
	{
		CircuitAmountOwned = 0;
		SaveMeAmount = 2;
		TwitterLikeStatus = false;
		FacebookLikeStatus = false;
		FacebookShare = false;
		FacebookRecommend = false;
		
		ShieldAmount = 2;
		ShieldDuration = 1;
		DualGunsDuration = 1;
		MagnetDuration = 1;
		ExtremeDuration = 1;
		MultiplierDuration = 1;
		
		for(int i =1; i < Skins.Length; i++)
		{
			Skins[i] = SkinStatus.notbought;
		}
		Skins[0] = SkinStatus.equip;
		
		MusicStatus = true;
		SFXStatus = true;
		TutorialStatus = true;
		Sensitivity = 1;
		
		DistanceTravelled = 0;
		BestDistance = 0;
		EnemiesKilled = 0;
		MostEnemiesKilled = 0;
		MostCircuit = 0;
		NumberOfPlays = 0;
		NumberOfPlays_forrate = 0;
		
		BestScoreLocal = 0;
		BestScoreFacebook = 0;
		
		RatedApp = false;
	}
	
	public static void LoadGame()
	{
		print ("Load Game");
		// GetInt returns 0 for a missing key, so any absent key loads as 0 or false rather than
		// its default; e.g. ShieldAmount becomes 0 instead of 2.
		FirstLaunch = Convert.ToBoolean(PlayerPrefs.GetInt("FirstLaunch"));
		CircuitAmountOwned = PlayerPrefs.GetInt("CircuitAmount");
		SaveMeAmount = PlayerPrefs.GetInt("SaveMeAmount");
		TwitterLikeStatus = Convert.ToBoolean(PlayerPrefs.GetInt("TwitterLikeStatus"));
		FacebookLikeStatus = Convert.ToBoolean(PlayerPrefs.GetInt("FacebookLikeStatus"));
		FacebookShare = Convert.ToBoolean(PlayerPrefs.GetInt("FacebookShare"));
		FacebookRecommend = Convert.ToBoolean(PlayerPrefs.GetInt("FacebookRecommend"));
		
		ShieldAmount = PlayerPrefs.GetInt("ShieldAmount");
		ShieldDuration = PlayerPrefs.GetInt("ShieldDuration");
		DualGunsDuration = PlayerPrefs.GetInt("DualGunsDuration");
		MagnetDuration = PlayerPrefs.GetInt("MagnetDuration");
		ExtremeDuration = PlayerPrefs.GetInt("ExtremeDuration");
		MultiplierDuration = PlayerPrefs.GetInt("MultiplierDuration");
		
		TutorialStatus = Convert.ToBoolean(PlayerPrefs.GetInt("TutorialStatus"));
		// Sensitivity is read from the key secretive, the same key SaveSettings writes.
		Sensitivity = PlayerPrefs.GetInt("secretive");
		
		for(int i =0; i < Skins.Length; i++)
		{
			// The stored int is cast straight back to SkinStatus, matching the cast in SaveItems.
			Skins[i] = (SkinStatus)PlayerPrefs.GetInt("skin"+i);
		}
		
		
		MusicStatus = Convert.ToBoolean(PlayerPrefs.GetInt("MusicStatus"));
		SFXStatus = Convert.ToBoolean(PlayerPrefs.GetInt("SFXStatus"));
		TutorialStatus = Convert.ToBoolean(PlayerPrefs.GetInt("TutorialStatus"));
		
		
		DistanceTravelled = PlayerPrefs.GetInt("DistanceTravelled");
		BestDistance = PlayerPrefs.GetInt("BestDistance");
		EnemiesKilled = PlayerPrefs.GetInt("EnemiesKilled");
		MostEnemiesKilled = PlayerPrefs.GetInt("MostEnemiesKilled");
		MostCircuit = PlayerPrefs.GetInt("MostCircuit");
		NumberOfPlays = PlayerPrefs.GetInt("NumberOfPlays");
		NumberOfPlays_forrate = PlayerPrefs.GetInt("NumberOfPlays_forrate");
		
		
		BestScoreLocal = PlayerPrefs.GetInt("BestScoreLocal");
		BestScoreFacebook = PlayerPrefs.GetInt("BestScoreFacebook");
		
		RatedApp = Convert.ToBoolean(PlayerPrefs.GetInt("RatedApp"));
	}

	/// <summary>
	/// Writes currency, social flags, upgrade levels and skin states; Level_Up_Button and
	/// Skin_Button call it after each click.
	/// </summary>
	public static void SaveItems()
	{
		// CircuitAmountOwned uses the key CircuitAmount, which LoadGame reads back.
		PlayerPrefs.SetInt("CircuitAmount",CircuitAmountOwned);
		PlayerPrefs.SetInt("SaveMeAmount",SaveMeAmount);
		PlayerPrefs.SetInt("TwitterLikeStatus", Convert.ToInt32(TwitterLikeStatus));
		PlayerPrefs.SetInt("FacebookLikeStatus", Convert.ToInt32(FacebookLikeStatus));
		PlayerPrefs.SetInt("FacebookShare", Convert.ToInt32(FacebookShare));
		PlayerPrefs.SetInt("FacebookRecommend", Convert.ToInt32(FacebookRecommend));
		
		PlayerPrefs.SetInt("ShieldAmount",ShieldAmount);
		PlayerPrefs.SetInt("ShieldDuration",ShieldDuration);
		PlayerPrefs.SetInt("DualGunsDuration",DualGunsDuration);
		PlayerPrefs.SetInt("MagnetDuration",MagnetDuration);
		PlayerPrefs.SetInt("ExtremeDuration",ExtremeDuration);
		PlayerPrefs.SetInt("MultiplierDuration",MultiplierDuration);
		
		for(int i =0; i < Skins.Length; i++)
		{
			PlayerPrefs.SetInt("skin"+i, (int)Skins[i]);
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// RatedApp is stored here with the settings, not with the stats.
	/// </summary>
	public static void SaveSettings()
	{
		PlayerPrefs.SetInt("MusicStatus",Convert.ToInt32(MusicStatus));
		PlayerPrefs.SetInt("SFXStatus", Convert.ToInt32(SFXStatus));
		PlayerPrefs.SetInt("TutorialStatus",Convert.ToInt32(TutorialStatus));
		PlayerPrefs.SetInt("secretive", Sensitivity);
		PlayerPrefs.SetInt("RatedApp",  Convert.ToInt32(RatedApp));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Writes lifetime stats and best scores; each group's PlayerPrefs.Save flushes all pending
	/// keys to disk.
	/// </summary>
	public static void SaveStats()
	{
		PlayerPrefs.SetInt("DistanceTravelled", DistanceTravelled);
		PlayerPrefs.SetInt("BestDistance", BestDistance);
		PlayerPrefs.SetInt("EnemiesKilled", EnemiesKilled);
		PlayerPrefs.SetInt("MostEnemiesKilled", MostEnemiesKilled);
		PlayerPrefs.SetInt("MostCircuit", MostCircuit);
		PlayerPrefs.SetInt("NumberOfPlays",  NumberOfPlays);
		PlayerPrefs.SetInt("NumberOfPlays_forrate",  NumberOfPlays_forrate);
		
		PlayerPrefs.SetInt("BestScoreLocal", BestScoreLocal);
		PlayerPrefs.SetInt("BestScoreFacebook", BestScoreFacebook);
		
		PlayerPrefs.Save();
	}
}
