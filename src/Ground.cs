/*
 * Trigger zone that keeps the subject's touchingGrounds list current while the collider named
 * "WalkCollider" overlaps it, ending a jump on entry and reporting airborne on exit.
 */
using UnityEngine;

public class Ground : MonoBehaviour {

	private GameObject subject;
    

    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.name == "WalkCollider")
        {

            // The assignment stores the Find result, and Unity's object-to-bool conversion lets
            // the branch run only when a "Subject" object exists in the scene.
            if (subject = GameObject.Find("Subject"))
            {
                subject.GetComponent<SubjectControls>().touchingGrounds.Add(gameObject);
                subject.GetComponent<SubjectControls>().stopJumping();
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject.name == "WalkCollider")
        {

            if (subject = GameObject.Find("Subject"))
            {
                subject.GetComponent<SubjectControls>().touchingGrounds.Remove(gameObject);
                subject.GetComponent<SubjectControls>().isJumping();
            }
        }
    }

}
