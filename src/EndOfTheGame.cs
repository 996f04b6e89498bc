/*
 * Runs the ending when something reaches its trigger. It stops the music, picks a kill threshold
 * from the level the game started on, and compares the game manager's kill count with it. Meeting
 * the threshold activates the rocks and, after a delay, the crushed ending. Falling short
 * activates the bars and, after a delay, the captured ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndOfTheGame : MonoBehaviour
{
    [SerializeField] GameObject rocks;
    [SerializeField] GameObject bars;
    [SerializeField] Canvas endingCrushed;
    [SerializeField] Canvas endingCaptured;
    [SerializeField] GameObject subject;
    private GameManager gameMan;
    private LevelManager lvlMan;
    private int enemyDeaths;
    // Start is called before the first frame update
    void Start()
    {
        gameMan = (GameManager)FindObjectOfType(typeof(GameManager));
        lvlMan = (LevelManager)FindObjectOfType(typeof(LevelManager));
    }

    private void OnTriggerEnter2D(Collider2D subject)
    {
        // Destroying the BoxCollider2D first keeps later entries through it from starting the
        // ending again.
        Destroy(GetComponent<BoxCollider2D>());
        lvlMan.StopMusic();
        // A startLvl outside 1 to 3 leaves enemyDeaths unchanged, which is 0 on the first entry.
        switch (gameMan.startLvl)
        {
            case 1:
                enemyDeaths = 25;
                break;
            case 2:
                enemyDeaths = 15;
                break;
            case 3:
                enemyDeaths = 7;
                break;
        }
        // For example, a game started at level 2 with 15 or more kills shows the rocks; with 14 it
        // shows the bars.
        if (gameMan.enemiesKilled >= enemyDeaths)
        {
            rocks.SetActive(true);
            StartCoroutine(WaitAndCredits(5f, 1));
        }
        else
        {
            bars.SetActive(true);
            StartCoroutine(WaitAndCredits(5f, 2));
        }
        
    }

    /// <summary>
    /// In the crushed ending the subject is hidden 3 seconds in, and the canvas appears seconds
    /// minus 3 later, so 5 seconds in the calls above. In the captured ending the canvas appears
    /// after the full delay.
    /// </summary>
    IEnumerator WaitAndCredits(float seconds, int gameEnd)
    {
        if (gameEnd == 1)
        {
            yield return new WaitForSeconds(3f);
            subject.SetActive(false);
            yield return new WaitForSeconds(seconds - 3f);
            endingCrushed.gameObject.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(seconds);
            endingCaptured.gameObject.SetActive(true);
        }

    }
}
