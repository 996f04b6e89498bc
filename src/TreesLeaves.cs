/*
 * When the walking collider enters a tree, the leaf particles move to the subject, then are
 * enabled and played with a rustle. Leaving stops them.
 */
using UnityEngine;

public class TreesLeaves : MonoBehaviour {

	[SerializeField] ParticleSystem leaves;
	AudioSource leavesSound;
	GameObject subject;

	// Use this for initialization
	void Start () {
		leavesSound = GetComponent<AudioSource> ();
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.name == "WalkCollider")
		{
			// The assignment inside the test means effects play only if an object named Subject
			// exists.
			if (subject = GameObject.Find ("Subject")) {
				leaves.transform.position = subject.transform.position;
				if (!leaves.gameObject.activeInHierarchy) {
					leaves.gameObject.SetActive (true);
				}
				leaves.Play ();
				leavesSound.Play ();
			}
		}
	}

	void OnTriggerExit2D(Collider2D collision)
	{
		if (collision.gameObject.name == "WalkCollider")
			leaves.Stop ();
	}
}
