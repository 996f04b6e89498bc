/*
 * Shows this scene for 1.65 seconds through a coroutine started in Start, then loads build scene
 * 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CakeLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(Wait());
	}

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.65f);
        SceneManager.LoadScene(1);
    }
}
