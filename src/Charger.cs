/*
 * Cycles an enemy through rolling, attacking and stopping. It rolls unhittable for two seconds,
 * then faces the player, becomes hittable and fires its one bullet after 0.8 seconds. One second
 * after the shot it rolls again. The bullet moves forward at 100 units per second until it passes
 * the camera in z.
 */
using UnityEngine;
using System.Collections;

public class Charger : MonoBehaviour {
	public Enemy enemy_script;
	public charger_state mystate;
	public GameObject charget_obj;
	public GameObject Charger_Bullet;
	public bool back ;
	public GameObject player;
	public bool shooting;
	public float roll_time = 1f;

	// Use this for initialization
	void Start () {
		mystate = charger_state.rolling;
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(enemy_script.enemystate != es.inpool){
			if(mystate == charger_state.rolling ){
				charget_obj.animation.CrossFade("charger_roll");
				enemy_script.hittable = false;
				enemy_script.stop = false;
				// roll_time starts at 1 and drains at 0.5 per second, so a roll lasts two seconds
				// before play_transform_off switches to attack.
				roll_time -= Time.deltaTime * 0.5f;
				shooting = false;
				if(roll_time <= 0){
					roll_time = 0;
					play_transform_off();
				}

			}else if(mystate == charger_state.attack ){
				this.transform.rotation = Quaternion.LookRotation(player.transform.position - this.transform.position);
				enemy_script.hittable = true;
				enemy_script.stop = true;
				if(!shooting){
					StartCoroutine(Shoot());
					shooting = true;
				}

			}else if(mystate == charger_state.stop){
				// shooting is still set from the attack, so the wait that restarts the roll starts
				// once.
				if(shooting){
					StartCoroutine(play_transform_on());	
					shooting = false;
				}
			}
		}


		if(Charger_Bullet.transform.position.z  <= Camera.main.transform.position.z){
			back = true;
		}
		// Only one bullet object exists. Shoot moves it back to the enemy and clears back, so each
		// new shot takes over any bullet still in flight.
		if(!back){
			Charger_Bullet.transform.Translate(0,0,Time.deltaTime * 100f);
		}
	}

	IEnumerator Shoot(){
		yield return new WaitForSeconds(0.8f);

		Charger_Bullet.transform.position = this.transform.position;
		Charger_Bullet.transform.rotation = this.transform.transform.rotation;
		Music_SFX.Reference.EnemySound(3,false);
		back = false;
		mystate = charger_state.stop;
	}

	IEnumerator play_transform_on(){
	
		yield return new WaitForSeconds(1);
		roll_time = 1;
		mystate = charger_state.rolling;
	}

	void play_transform_off (){
		charget_obj.animation.CrossFade("charger_transform_off");
		mystate = charger_state.attack;
	}
}
