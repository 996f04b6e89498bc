/*
 * Runs a level for its whole length. It manages pause and death screens, switches between calm and
 * combat music, and keeps the GP meter from 0 to 3 shown through three animator bools. It also
 * places the subject at the GameManager's last checkpoint after a scene load and records the
 * highest unlocked level in a progress file. Progress, checkpoint and kill counts are stored on
 * the GameManager, so they carry across scene loads. Other scripts call Die, UseGP, AddGP and
 * AnotherEnemyDied, and they set underAttack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.IO;

public class LevelManager : MonoBehaviour {

    /// <summary>
    /// Static reference to the first LevelManager to wake up; later copies destroy themselves in
    /// Awake.
    /// </summary>
    [SerializeField]
    static private LevelManager Instance;
    [SerializeField]
    private Transform pauseCanvas;
    [SerializeField]
    private Transform checkpointPauseCanvas;
    [SerializeField]
    private Transform diedCanvas;
    [SerializeField]
    private Transform checkpointDiedCanvas;

    [SerializeField]
    private Transform hudCanvas;
    [SerializeField]
    private int startingGP = 1;

    /// <summary>
    /// Number of filled GP slots, from 0 to 3. Each value above 0 matches one of the One, Two and
    /// Three animator bools being true.
    /// </summary>
    public int currentGP = 0;

    [SerializeField]
    private Animator gp1Anim;
    [SerializeField]
    private Animator gp2Anim;
    [SerializeField]
    private Animator gp3Anim;

    [SerializeField]
    private GameObject subject;
    [SerializeField]
    private Vector3[] checkpoints;

    private GameManager gameMan;

    /// <summary>
    /// Greater than zero while the subject is under attack; Update uses it to switch to the combat
    /// track.
    /// </summary>
    public int underAttack;

    /// <summary>
    /// Index 0 is the GP pickup sound, 1 is the normal music and 2 is the combat music, going by
    /// how this class plays them.
    /// </summary>
    AudioSource[] sounds;

    void Awake()
    {
        // Resets the time scale, because pause, death and the end screen can leave it at 0 when
        // the level reloads.
        Time.timeScale = 1;

        if (Instance != null && gameObject != Instance.gameObject)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;

        gameMan = (GameManager)FindObjectOfType(typeof(GameManager));

        sounds = GetComponents<AudioSource> ();
    }


	// Use this for initialization
	void Start () {
        Cursor.visible = false;
        currentGP = startingGP;
        gp1Anim.SetBool("One", true);

        underAttack = 0;

        sounds [1].Play ();
	}

    //Detect Pause
    void Update() {
        if (Input.GetButtonDown("Cancel") && !diedCanvas.gameObject.activeInHierarchy && !checkpointDiedCanvas.gameObject.activeInHierarchy) {
            Pause();
        }

        // Only the track that is playing is checked, so a track stopped by StopMusic is not
        // started again by this swap.
        if (sounds [1].isPlaying && underAttack > 0) {
            sounds [1].Stop ();
            sounds [2].Play ();
        } else if (sounds [2].isPlaying && underAttack == 0) {
            sounds [2].Stop ();
            sounds [1].Play ();
        }

    }

    public void StopMusic() {
        if (sounds [1].isPlaying) {
            StartCoroutine (FadeOut (sounds [1]));
        } else if (sounds [2].isPlaying) {
            StartCoroutine (FadeOut (sounds [2]));
        }
    }

    public static IEnumerator FadeOut(AudioSource audioSource) {
        float FadeTime = 1.0f;
        float startVolume = audioSource.volume;

        while (audioSource.volume > 0) {
            // The volume drops linearly over FadeTime seconds. For example, a start volume of 0.8
            // at 50 fps loses 0.016 per frame and reaches zero after about 50 frames. The original
            // volume is then restored for the next Play.
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        audioSource.Stop ();
        audioSource.volume = startVolume;
    }

    public void UseGP() {
        // Removes the highest filled slot: 3 clears Three, 2 clears Two, 1 clears One. At 0
        // nothing changes.
        if (currentGP > 0)
        {
            if (currentGP == 3)
            {
                gp3Anim.SetBool("Three", false);
                currentGP--;
            }
            else if (currentGP == 2)
            {
                gp2Anim.SetBool("Two", false);
                currentGP--;
            }
            else if (currentGP == 1)
            {
                gp1Anim.SetBool("One", false);
                currentGP--;
            }
        }
    }

    public void AddGP() {
        // Fills the next slot up and plays the pickup sound; at 3 it does nothing and plays no
        // sound.
        if (currentGP < 3)
        {
            sounds [0].Play ();
            if (currentGP == 2)
            {
                gp3Anim.SetBool("Three", true);
                currentGP++;
            }
            else if (currentGP == 1)
            {
                gp2Anim.SetBool("Two", true);
                currentGP++;
            }
            else if (currentGP == 0)
            {
                gp1Anim.SetBool("One", true);
                currentGP++;
            }
        }
    }

    //Pause
    public void Pause() {

        //Paused
        if (!pauseCanvas.gameObject.activeInHierarchy && !checkpointPauseCanvas.gameObject.activeInHierarchy)
        {
            //Freeze the screen
            if (Input.GetJoystickNames().Length == 0 || Input.GetJoystickNames()[0].Length == 0)
            {
                Cursor.visible = true;
            }

            subject.GetComponent<SubjectControls>().keysEnabled = false;
            Time.timeScale = 0;
            // Levels with a checkpoint get a different pause screen, which offers a restart from
            // that point.
            if (gameMan.lastCheckpoint == 0)
            {
                pauseCanvas.gameObject.SetActive(true);
            }
            else if (gameMan.lastCheckpoint > 0)
            {
                checkpointPauseCanvas.gameObject.SetActive(true);
            }
        }
        //Unpaused
        else
        {
            Cursor.visible = false;
            //Unfreeze the screen
            pauseCanvas.gameObject.SetActive(false);
            checkpointPauseCanvas.gameObject.SetActive(false);
            Time.timeScale = 1;
            subject.GetComponent<SubjectControls>().keysEnabled = true;

        }
    }


    //Restart
    public void Restart() {
        gameMan.lastCheckpoint = 0;
        // Restart clears the checkpoint before reloading so the level starts from checkpoint 0;
        // RestartToPoint keeps it and reloads at the saved checkpoint.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }

    public void RestartToPoint() {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    //Quit
    public void ToMainMenu() {
        Time.timeScale = 1;
        gameMan.lastCheckpoint = 0;
        SceneManager.LoadScene(1);
    }

    //Update Checkpoint
    void OnLevelWasLoaded() {
        subject = GameObject.Find("Subject");
        // checkpoints is indexed by lastCheckpoint, so it needs an entry for every checkpoint the
        // GameManager can store, with index 0 as the level start.
        subject.transform.position = checkpoints[gameMan.lastCheckpoint];

        if (gameMan.lastCheckpoint > 0) {
            // The camera is also moved to the checkpoint's x, and its z changes by -25.
            GameObject.Find("Main Camera").transform.Translate(new Vector3(checkpoints[gameMan.lastCheckpoint].x, 0f, -25f));
        }

        // Build index minus one gives the level number. For example, loading build 4 raises maxLvl
        // to 3 if it was lower, and builds above 4 leave it unchanged.
        if (SceneManager.GetActiveScene().buildIndex <= 4)
        {
            if (gameMan.maxLvl < SceneManager.GetActiveScene().buildIndex-1)
            {
                gameMan.maxLvl = SceneManager.GetActiveScene().buildIndex-1;
            }
        }

        string dir = "No205_Data";
        string progressFile = dir + "\\progress.ini";
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        // Either branch leaves the file holding only maxLvl as text, which replaces any earlier
        // value.
        if (File.Exists(progressFile))
        {
            File.WriteAllText(progressFile, gameMan.maxLvl.ToString());
        } else
        {
            StreamWriter sw = File.CreateText(progressFile);
            sw.Write(gameMan.maxLvl);
            sw.Close();
        }
    }

    //Exit
    public void Quit() {
        Application.Quit();
    }

    //Died
    public void Die() {
        if (!diedCanvas.gameObject.activeInHierarchy && !checkpointDiedCanvas.gameObject.activeInHierarchy)
        {
            if (gameMan.lastCheckpoint == 0)
            {
                diedCanvas.gameObject.SetActive(true);
            }
            else if (gameMan.lastCheckpoint > 0)
            {
                checkpointDiedCanvas.gameObject.SetActive(true);
            }
            // Works through a fixed child path in the HUD hierarchy, turning child 1 off and child
            // 3 on. Changing that hierarchy changes which objects these lines reach.
            hudCanvas.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
            hudCanvas.GetChild(1).GetChild(0).GetChild(3).gameObject.SetActive(true);
            Time.timeScale = 0;

            if (Input.GetJoystickNames().Length == 0 || Input.GetJoystickNames()[0].Length == 0)
            {
                Cursor.visible = true;
            }
        }
    }

    public void AnotherEnemyDied() {
        gameMan.enemiesKilled++;
    }

}
