/*
 * When the object named like subject enters, stores this object's name parsed as an integer as
 * gameMan.lastCheckpoint.
 */
using UnityEngine;

public class Saving : MonoBehaviour {
	
	[SerializeField] private GameObject subject;
	public LevelManager levelMan;
	GameManager gameMan;
	
	void Awake () {
		gameMan = (GameManager)FindObjectOfType(typeof(GameManager));
	}
	
	void OnTriggerEnter2D (Collider2D collision){
		if(collision.gameObject.name == subject.name){
			gameMan.lastCheckpoint = int.Parse(this.name);
		}
	}
}
