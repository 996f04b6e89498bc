/*
 * Runs the main menu. It opens and closes the level select panel, unlocking buttons up to the
 * GameManager's maxLvl, and starts a level or the intro. Before either, it resets the
 * GameManager's start level and kill count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManagement : MonoBehaviour {
    
    [SerializeField]
    private GameObject mainCanvas;
    [SerializeField]
    private GameObject levelCanvas;
    [SerializeField]
    private Button playButton;
    
    GameManager gameMan;
    int maxLvl;
    [SerializeField]
    private Button[] buttons;
    [SerializeField]
    private Button newGame;
    [SerializeField]
    private GameObject intro;

	// Use this for initialization
	void Start () {
        gameMan = (GameManager)FindObjectOfType(typeof(GameManager));
        // maxLvl is read once at Start, so a change on the GameManager later in the menu is not
        // shown until the scene loads again.
        maxLvl = gameMan.maxLvl;
	}
    
    public void showLevels() {
        if (!levelCanvas.activeInHierarchy)
        {
            levelCanvas.SetActive(true);
            // Unlocks the first maxLvl buttons. For example, maxLvl 2 enables buttons[0] and
            // buttons[1], and buttons needs at least maxLvl entries.
            for (int a = 1; a <= maxLvl; a++)
            {
                buttons[a - 1].interactable = true;
            }
            if (Input.GetJoystickNames().Length > 0 && Input.GetJoystickNames()[0].Length > 0)
            {
                // With a controller connected, the new game button gets focus so the menu can be
                // used without a mouse.
                newGame.Select();
            }
            playButton.interactable = false;
        }
        else if (levelCanvas.activeInHierarchy)
        {
            levelCanvas.SetActive(false);
            playButton.interactable = true;
        }
    }

    public void LoadSceneByIndex(int sceneIndex)
    {
        gameMan.startLvl = sceneIndex;
        gameMan.enemiesKilled = 0;
        // Scene index is one more than the level number. For example, level 1 loads build scene 2.
        SceneManager.LoadScene(sceneIndex + 1);        
    }

    public void PlayIntro() {
        gameMan.startLvl = 1;
        gameMan.enemiesKilled = 0;
        intro.SetActive(true);
    }

    public void Quit() {
        Application.Quit();
    }
}
