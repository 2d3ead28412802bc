/*
 * Handles one pooled power-up. While in use it spins at 90 degrees per second. When the camera or
 * player triggers it, it is marked pooled, and Update parks it once at (500, 500, -1000) with no
 * parent. A player touch applies the effect for power_up_type. Each applied type counts toward the
 * game's collected total and plays sound and sparks.
 */
using UnityEngine;
using System.Collections;


public class Power_Up_item : MonoBehaviour {
	public pu_info power_up_type;
	public pu_state mystate;
	private Vector3 inpoolpos;
	public bool back;
	public GameObject[] spark_particle;
	// Use this for initialization
	void Start () {
		inpoolpos = new Vector3(500f,500f,-1000f);
		// Assumes at least two spark objects; only the first two are used, here and in PlaySpark.
		for(int i = 0 ; i < 2 ; i++){
			spark_particle[i].particleSystem.Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(mystate == pu_state.inpool){
			if(!back){
		
				this.transform.position = inpoolpos;
				this.transform.parent = null;
				back = true;

			}
		}else{
			this.transform.Rotate(0 , 90 * Time.deltaTime , 0f);
		}
	}

	void OnTriggerEnter(Collider other){	


		if(other.tag == "MainCamera"){
			mystate = pu_state.inpool;
		}

		// Nothing is collected while extreme is active, and the power-up stays in use.
		if(other.tag == "Player" &&Player_Power_Up.Reference.Current_PU != PPU_info.extreme){
			switch(power_up_type){
				case pu_info.dual_gun:
				PersistantGameData.Reference.PowerUpsCollectedCurrentGame++;
				Music_SFX.Reference.PlayerSound(3,false);
				StartCoroutine("PlaySpark");
				Music_SFX.Reference.PlayerSound(1,false);
				Player_Power_Up.Reference.Current_PU = PPU_info.dual_gun;
					// Finds the first pooled bullet and points the shooter's current index at it
					// before dual guns begin.
					int i = 0 ;
					while(Shoot_Bullet.Reference.bulletstate[i] != Thisbulletstate.inpool){
						i ++;

					}
					Shoot_Bullet.Reference.current_Index = i;
					// Timed powers run for the stored duration times 2.5. For example, a duration
					// of 4 gives a pu_timer of 10.
					Player_Power_Up.Reference.pu_timer = PersistantGameData.DualGunsDuration * 2.5f;
					mystate = pu_state.inpool;
					Circuit_Spawn.Reference.Green_Circuit();
				break;
				case pu_info.magnet:
				PersistantGameData.Reference.PowerUpsCollectedCurrentGame++;
				Music_SFX.Reference.PlayerSound(3,false);
				StartCoroutine("PlaySpark");
				Player_Power_Up.Reference.Current_PU = PPU_info.magnet;
					Player_Power_Up.Reference.pu_timer = PersistantGameData.MagnetDuration * 2.5f;
					mystate = pu_state.inpool;
					Circuit_Spawn.Reference.Green_Circuit();
				break;
				case pu_info.shield:
				PersistantGameData.Reference.PowerUpsCollectedCurrentGame++;
				Music_SFX.Reference.PlayerSound(3,false);
				StartCoroutine("PlaySpark");
				PersistantGameData.ShieldAmount++;
					mystate = pu_state.inpool;
				break;
				case pu_info.multiplier:
				PersistantGameData.Reference.PowerUpsCollectedCurrentGame++;
				Music_SFX.Reference.PlayerSound(3,false);
				StartCoroutine("PlaySpark");
				Circuit_Spawn.Reference.Red_Circuit();
					Player_Power_Up.Reference.Current_PU = PPU_info.multiplier;
					Player_Power_Up.Reference.pu_timer = PersistantGameData.MultiplierDuration * 2.5f;
					mystate = pu_state.inpool;
				break;
				case pu_info.extreme:
					Circuit_Spawn.Reference.Green_Circuit();
					PersistantGameData.Reference.PowerUpsCollectedCurrentGame++;
					Music_SFX.Reference.PlayerSound(3,false);
					StartCoroutine("PlaySpark");
					Player_Power_Up.Reference.StartCoroutine("ExtremeBlast");
					mystate = pu_state.inpool;
				break;
				case pu_info.health:
					// At health 2 the pickup is refused and stays in the level; otherwise health
					// rises by one.
					if(Player_Health.Reference.health != 2){
					PersistantGameData.Reference.PowerUpsCollectedCurrentGame++;
					Music_SFX.Reference.PlayerSound(3,false);
					StartCoroutine("PlaySpark");
					Player_Health.Reference.health++;
					mystate = pu_state.inpool;


					}
				break;
			}
		}
	}

	public IEnumerator PlaySpark(){
		// Plays the two sparks one after the other, 0.4 seconds each.
		for(int i = 0 ; i < 2 ; i++){
			spark_particle[i].particleSystem.Play();
			yield return new WaitForSeconds(0.4f);
			spark_particle[i].particleSystem.Stop();
		}
	}
	

}
