/*
 * On leaving this trigger, "Subject" triggers levelman.Die, Enemy-tagged colliders die silently,
 * and anything else is destroyed.
 */
using UnityEngine;

public class SkyScript : MonoBehaviour {

	[SerializeField] private Transform diedCanvas;

	[SerializeField] private LevelManager levelman;
	
	void OnTriggerExit2D (Collider2D other) {
		if (other.name == "Subject") {
			levelman.Die ();
		} else if(other.tag == "Enemy") {
			other.GetComponentInParent<EnemyAI>().DieSilent();
		} else {
			Destroy (other.gameObject);
		}
	}
}
