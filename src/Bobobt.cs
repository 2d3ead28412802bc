/*
 * Drives an enemy that plays one of three animated paths while in use and drops a single pooled
 * cloud in front of itself about every four seconds of in-use time. The cloud is parented to the
 * second queued section so it moves with the level. It returns to its stored start position,
 * inactive, once it passes the camera in z or HitCloud is called.
 */
using UnityEngine;

public class Bobobt : MonoBehaviour {
	public static Bobobt Reference;
	public Enemy bobobot_enemy;
	public GameObject cloud;
	public cloudinfo cloudstate;
	public float counter;
	private Vector3 inpoolpos;
	private bool cloudback;
	public GameObject bobobotObj;



	// Use this for initialization
	void Start () {
		Reference = this;
		inpoolpos = cloud.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(bobobot_enemy.enemystate == es.inuse){
			switch(bobobot_enemy.move_rout){
			case 1 : 
				this.transform.animation.Play("animated_path1");
				break;
			case 2 :
				this.transform.animation.Play("animated_path2");
				break;
			default :
				this.transform.animation.Play("animated_path3");
				break;

			}
			if(counter < 1){
				// At 0.25 per second the counter reaches 1 after about four seconds. It pauses
				// without resetting while the enemy is out of use.
				counter += Time.deltaTime * 0.25f;
			}
			bobobotObj.animation.Play("bobobot_idle");
		}else{
			bobobotObj.animation.Stop();
		}
		if(counter >= 1){
			Music_SFX.Reference.EnemySound(1,false);
			cloud.SetActive(true);
			cloud.transform.position = this.transform.position + new Vector3(0,0,-5);
			cloudstate = cloudinfo.inuse;
			counter = 0;
		}
		if(cloudstate == cloudinfo.inuse){
			cloudback = false;
			cloud.transform.parent = SectionSpawn.Reference.queuesects[1].transform;
		}

		if(cloud.transform.position.z <= Camera.main.transform.position.z){
			cloudstate = cloudinfo.inpool;
		}
		if(cloudstate == cloudinfo.inpool && !cloudback){
			cloud.transform.parent = null;
			cloud.transform.position = inpoolpos;
			cloud.SetActive(false);
			cloudback = true;
		}
	}

	public void HitCloud(){
		cloudstate = cloudinfo.inpool;
	}

}
