/*
 * Runs a pooled enemy that takes five bullet hits. Each hit shakes and tints it, shows a hit
 * flash, and lowers both its own health and the shared enemy health. At zero it plays an
 * explosion, hides its model and turns its collider into a trigger. While the enemy is in the
 * pool, Update restores all of this so the next spawn starts fresh. Leaving the pool shows a spawn
 * effect for 0.18 seconds before the spawned flag is set.
 */
using UnityEngine;
using System.Collections;

public class Cannon : MonoBehaviour {
	public int personal_health = 5;  
	public Enemy cannon_enemy;
	public GameObject hit_orange;  
	private MeshRenderer hit_orange_mesh; 
	public GameObject explode_parent;   
	private GameObject explode;
	private MeshRenderer explode_mesh;
	private GameObject explode_particle;
	public GameObject spawn_effect;
	private MeshRenderer spawn_effect_mesh;
	private Texture_Animation_detail spawn_texture_anime;
	private bool dead;
	private bool spawned;
	private bool animation_restart;
	private GameObject child;
	public Material mat;

	// Use this for initialization
	void Start () {
		hit_orange_mesh = hit_orange.GetComponent<MeshRenderer>();
		explode = explode_parent.transform.Find("shockwave").gameObject;
		explode_particle = explode_parent.transform.Find("Particle System").gameObject;
		explode_mesh = explode.GetComponent<MeshRenderer>();
		spawn_effect_mesh = spawn_effect.GetComponent<MeshRenderer>();
		spawn_texture_anime = spawn_effect.GetComponent<Texture_Animation_detail>();
		child = this.transform.Find("cannon_fodder 1").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// This reset runs every frame while the enemy is pooled, so health is 5 and the model is
		// visible before the enemy is taken out again.
		if(cannon_enemy.enemystate == es.inpool){
			this.transform.animation.Stop();
			animation_restart = false;
			spawned = false;
			personal_health = 5;
			child.SetActive(true);
			this.transform.collider.isTrigger = false;
			dead = false;
		}
		else{
			if(!spawned){
				if(!animation_restart){
					spawn_texture_anime.index = 0;
					animation_restart  = true;
					this.transform.animation.Play("cannon_fodder_idle");
				}
				
				StartCoroutine(PlaySpawn());
				
			}
			
			// dead keeps the explosion and its sound to one play per life. Only the pool reset
			// above clears it.
			if(personal_health <=0 && !dead){
				explode_parent.transform.position = new Vector3(this.transform.position.x , this.transform.position.y, this.transform.position.z - 10f);
				// Integer Random.Range excludes its upper bound, so the sound index is 4 or 5.
				int i = Random.Range(4 , 6);
				Music_SFX.Reference.EnemySound(i,false);
				StartCoroutine(PlayExplode());
				personal_health = 0;
				child.SetActive(false);
				this.transform.collider.isTrigger = true;
				dead= true;


			}
		}
	}
	
	void OnTriggerEnter(Collider hit){
		if(hit.tag == "bullet" && personal_health > 0){
			StartCoroutine(Shake());
			hit_orange.transform.position = new Vector3(this.transform.position.x , this.transform.position.y, this.transform.position.z - 10f);
			StartCoroutine(PlayHit());
			// This check comes before the decrement. When this hit takes the shared health from 1
			// to 0, the spawner's respawn time is set to 0.
			if(cannon_enemy.health == 1){

				EnemySpawn.Reference.respawn_time = 0;
			}
			personal_health--;
			cannon_enemy.health--;
			Music_SFX.Reference.PlayerSound(6,false);
		}
	}


	IEnumerator PlaySpawn(){		
		spawn_effect.transform.position = this.transform.position + new Vector3(0,0,- 10f);
		spawn_effect_mesh.enabled = true;
		yield return new WaitForSeconds(.18f);
		spawn_effect_mesh.enabled = false;
		spawned = true;
	}



	IEnumerator PlayHit(){
		hit_orange_mesh.enabled = true;
		yield return new WaitForSeconds(.5f);
		hit_orange_mesh.enabled = false;
	}

	IEnumerator PlayExplode(){
		explode_mesh.enabled = true;
		explode_particle.SetActive(true);
		yield return new WaitForSeconds(.5f);
		explode_mesh.enabled = false;
		explode_particle.SetActive(false);
	}

	public IEnumerator Shake(){
		this.transform.Rotate(0,0,10);
		mat.color =  new Color(255,0,0,255);
		yield return new WaitForSeconds(0.05f);
		this.transform.Rotate(0,0,-20);
		yield return new WaitForSeconds(0.05f);
		this.transform.Rotate(0,0,10);
		yield return new WaitForSeconds(0.05f);
		mat.color =  new Color(255,255,255,255);
		// Sets z rotation back to 0 after the +10, -20, +10 steps and keeps x and y.
		this.transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x , this.transform.rotation.eulerAngles.y , 0f);

	}
}
