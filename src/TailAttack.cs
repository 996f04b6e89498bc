/*
 * On any trigger contact the tail plays its second audio source, then deals 20 damage to enemies
 * or tentacles by tag.
 */
using UnityEngine;

public class TailAttack : MonoBehaviour {

	AudioSource[] sounds;
	// Use this for initialization
	void Start () {
		sounds = GetComponents<AudioSource>();
	
	}
	
	void OnTriggerEnter2D(Collider2D enemy){
		sounds [1].Play ();
		if (enemy.tag == "Enemy")
			enemy.GetComponentInParent<EnemyAI> ().TakeDamage (20);
		else if(enemy.tag == "Tentacle"){
			enemy.GetComponent<OctoTentacle> ().TakeDamage (20);
		}
	}

}
