/*
 * Any trigger entry resets the saved checkpoint to 0 and loads the scene that follows the current
 * one in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitingLevel : MonoBehaviour
{
    private GameManager gameMan;
    private void OnTriggerEnter2D()
    {
        gameMan = (GameManager)FindObjectOfType(typeof(GameManager));
        gameMan.lastCheckpoint = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
