/*
 * Changes one saved option per click, chosen by mytype. Music, sound effects and the tutorial flag
 * are toggled. Sensitivity steps by 1 within 1 to 5, so sen_up does nothing at 5 and sen_down does
 * nothing at 1.
 */
using UnityEngine;

public class option_buttons : MonoBehaviour {
	public enum myoption_b{
		music,
		sfx,
		tut,
		sen_down,
		sen_up,
	};
	public myoption_b mytype;
	
	void OnClick(){
		Music_SFX.Reference.MenuSound(1,false);
		switch(mytype){
		case myoption_b.music:
			
			PersistantGameData.MusicStatus = !PersistantGameData.MusicStatus;

			
			break;
		case myoption_b.sfx:
			
			PersistantGameData.SFXStatus = !PersistantGameData.SFXStatus;

			
			break;
		case myoption_b.tut:
			PersistantGameData.TutorialStatus = !PersistantGameData.TutorialStatus;
			break;
		
		case myoption_b.sen_down:
			
			if(PersistantGameData.Sensitivity > 1){
				PersistantGameData.Sensitivity -= 1;
			}
			
			break;
		
		case myoption_b.sen_up:
			
			if(PersistantGameData.Sensitivity < 5){
				PersistantGameData.Sensitivity += 1;
			}
			
			break;
		}
		
	}
}
