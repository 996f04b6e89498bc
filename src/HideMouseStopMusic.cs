/*
 * When the scene starts, hides the mouse cursor and asks the scene's GameManager to stop its
 * music.
 */
using UnityEngine;

public class HideMouseStopMusic : MonoBehaviour {

    private GameManager gameMan;

	// Use this for initialization
	void Start () {
        gameMan = (GameManager)FindObjectOfType(typeof(GameManager));
        Cursor.visible = false;
        gameMan.StopMusic();
	}
}
