/*
 * Central audio player reached through the static Reference: background music plus indexed player,
 * enemy and menu sources, with play calls skipped when music or sound effects are switched off in
 * the saved settings.
 */
using UnityEngine;

public class Music_SFX : MonoBehaviour 
{
	public static Music_SFX Reference;
	public AudioSource as_bgm; //set all the sound effects we us in the game



	public AudioSource[] as_enemy;

	public AudioSource[] as_player;
	public AudioSource[] as_menu;
	public AudioClip[] run_clip;

	void Start () 
	{
			
		Reference = this;
	}
	
	void Update () 
	{
	
	}
	
	public void PlayBGM()
	{
		as_bgm.loop = true;
		if(PersistantGameData.MusicStatus)
		{
			as_bgm.Play();
		}
	}
	
	public void StopBGM()
	{
		as_bgm.Stop();
	}
	
	/// <summary>
	/// Index i selects the source in as_player; the stop calls ignore SFXStatus, so they halt the
	/// source regardless of the setting.
	/// </summary>
	public void PlayerSound(int i, bool isloop = false)
	{
		if(PersistantGameData.SFXStatus)
		{
			as_player[i].loop = isloop;
			as_player[i].Play();
		}
	}
	
	public void StopPSound(int i)
	{
			as_player[i].Stop();
	}
		
		
	/// <summary>
	/// Leaves as_bgm playing; StopBGM handles that.
	/// </summary>
	public void StopAllSounds()
	{
		foreach(AudioSource z in as_player)
		{
			z.Stop();
		}
		
		foreach(AudioSource z in as_enemy)
		{
			z.Stop();
		}
		
		foreach(AudioSource z in as_menu)
		{
			z.Stop();
		}
		
	}
	
	public void EnemySound(int i, bool isloop = false)
	{
		if(PersistantGameData.SFXStatus)
		{
			as_enemy[i].loop = isloop;
			as_enemy[i].Play();
		}
	}
	
	public void StopESound(int i)
	{
		as_enemy[i].Stop();
	}
	
	public void MenuSound(int i, bool isloop)
	{
		if(PersistantGameData.SFXStatus)
		{
			as_menu[i].loop = isloop;
			as_menu[i].Play();
		}
	}
	
	public void StopMSound(int i)
	{
	
		as_menu[i].Stop();
	}
	
}
