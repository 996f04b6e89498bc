/*
 * On a fresh level start, when the game manager's lastCheckpoint is 0, closes this object's door
 * through DoorSound one second after Start. Any other checkpoint leaves the door as it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorStartAnimation : MonoBehaviour
{
    private GameManager gameMan;
    // Start is called before the first frame update
    void Start()
    {
        gameMan = (GameManager)FindObjectOfType(typeof(GameManager));
        if (gameMan.lastCheckpoint == 0)
        {
            StartCoroutine(WaitAndClose(1f));
        }
    }

    IEnumerator WaitAndClose(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        GetComponent<DoorSound>().CloseDoor();
    }
}
