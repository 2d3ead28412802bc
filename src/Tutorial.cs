using UnityEngine;
using System.Collections;

/// <summary>
/// The two first-run lessons: drag to steer, then double tap for a shield. CharacterMovement reads
/// first_tut and sec_tut every frame, also when the tutorial is off.
/// </summary>
public class Tutorial : MonoBehaviour 
{
	public static Tutorial Reference;
	public bool play_tut;
	public bool first_tut;
	public bool sec_tut;
	
	public GameObject first_hint;
	public GameObject sec_hint;
	
	void Awake()
	{
		Reference = this;
	}
	
	/// <summary>
	/// Lesson one lasts until the player steers left or right; lesson two lasts until Pass_tap.
	/// </summary>
	public IEnumerator Start_tut()
	{
		play_tut = true;
		first_tut = true;
		first_hint.SetActive(true);
		CharacterMovement.Reference.controllable = true;
		
		while(CharacterMovement.Reference.PlayerState != PState.run_shoot_L && CharacterMovement.Reference.PlayerState != PState.run_shoot_R)
		{
			yield return null;
		}
		
		first_tut = false;
		first_hint.SetActive(false);
		sec_tut = true;
		sec_hint.SetActive(true);
	}
	
	/// <summary>
	/// TutorialStatus is left alone: the first death turns it off, and the options page toggles it.
	/// </summary>
	public IEnumerator Pass_tap()
	{
		sec_hint.SetActive(false);
		sec_tut = false;
		play_tut = false;
		yield break;
	}
}
