/*
 * Runs a scripted tutorial as a numbered state machine from 1 to 17. Each frame Update shows the
 * current step's prompt and, once the step's condition is met (a timer, an input, the subject
 * being airborne or an obstacle being destroyed), starts WaitHideIncrease. That coroutine sets the
 * shared waiting flag, hides the prompt after a delay and then advances state. While waiting is
 * true Update does nothing. Some steps also change the scene, such as damaging the subject,
 * granting points through LevelManager or moving the subject back to a start position. The last
 * step loads build scene 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class HTP : MonoBehaviour {

    [SerializeField]
    private GameObject Intro;
    [SerializeField]
    private GameObject Movement;
    [SerializeField]
    private GameObject Jump;
    [SerializeField]
    private GameObject Health;
    [SerializeField]
    private GameObject Crouch;
    [SerializeField]
    private GameObject Walk;
    [SerializeField]
    private GameObject TailAttack;
    [SerializeField]
    private GameObject JumpAttack;
    [SerializeField]
    private GameObject GP;
    [SerializeField]
    private GameObject GP2;
    [SerializeField]
    private GameObject GPattack;
    [SerializeField]
    private GameObject GPattack2;
    [SerializeField]
    private GameObject obstacles;
    [SerializeField]
    private GameObject obstacles2;
    [SerializeField]
    private GameObject barrel;
    [SerializeField]
    private GameObject end;
    [SerializeField]
    private GameObject subject;
    [SerializeField]
    private GameObject stalagnate;
    [SerializeField]
    private GameObject stalagnatePieces;
    [SerializeField]
    private GameObject obstacle;
    [SerializeField]
    private GameObject glassText;
    [SerializeField]
    private GameObject glass;
    [SerializeField]
    private GameObject shatteredGlass;

    private SubjectHealth subjectHealth;
    private SubjectControls subjectControls;
    /// <summary>
    /// Current tutorial step; Start sets it to 1, each finished WaitHideIncrease adds one, and it
    /// ends at 17.
    /// </summary>
    private int state;
    /// <summary>
    /// True while a WaitHideIncrease coroutine is running. Update skips all steps then, so only one
    /// coroutine is started per step.
    /// </summary>
    private bool waiting;

    private AudioSource done;
    private LevelManager levelMan;

    // Use this for initialization
    void Start() {
        subjectHealth = subject.GetComponent <SubjectHealth> ();
        subjectControls = subject.GetComponent <SubjectControls> ();
        done = GetComponent<AudioSource>();
        levelMan = (LevelManager)FindObjectOfType(typeof(LevelManager));

        Intro.SetActive(true);
        state = 1;
        waiting = false;
    }

    void Update() {
        // StartCoroutine runs the coroutine up to its first yield at once, so waiting becomes true
        // in the same frame and the next frame does not start a second copy.
        if (!waiting) {
            switch (state) {
                case 1:
                    StartCoroutine(WaitHideIncrease(4f, 0.5f, Intro));
                    break;
                case 2:
                    Movement.SetActive(true);
                    if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.2) {
                        StartCoroutine(WaitHideIncrease(1f, 0.5f, Movement));
                    }
                    break;
                case 3:
                    Jump.SetActive(true);
                    if (Input.GetButtonDown("Jump")) {
                        StartCoroutine(WaitHideIncrease(1f, 0.5f, Jump));
                    }
                    break;
                case 4:
                    Health.SetActive(true);
                    // Runs once, because the coroutine started just below sets waiting in this
                    // frame and the state changes before Update acts again.
                    subjectHealth.TakeDamage(50);
                    StartCoroutine(WaitHideIncrease(5f, 0.5f, Health));
                    break;
                case 5:
                    Crouch.SetActive(true);
                    if (Input.GetButtonDown("Crouch")) {
                        StartCoroutine(WaitHideIncrease(1f, 0.5f, Crouch));
                    }
                    break;
                case 6:
                    Walk.SetActive(true);
                    if (Input.GetButtonDown("Walk")) {
                        StartCoroutine(WaitHideIncrease(1f, 0.5f, Walk));
                    }
                    break;
                case 7:
                    TailAttack.SetActive(true);
                    if (Input.GetButtonDown("Melee Attack") || Input.GetAxis("Melee Attack") > 0.5f) {
                        StartCoroutine (WaitHideIncrease (1f, 0.5f, TailAttack));
                    }
                    break;
                case 8:
                    JumpAttack.SetActive(true);
                    // The attack counts for this step only while the subject is in the air, so a
                    // ground attack does not advance it.
                    if (subjectControls.inAir) {
                        if (Input.GetButtonDown("Melee Attack") || Input.GetAxis("Melee Attack") > 0.5f) {
                            StartCoroutine (WaitHideIncrease (1f, 0.5f, JumpAttack));
                        }
                    }
                    break;
                case 9:
                    GP.SetActive(true);
                    StartCoroutine (WaitHideIncrease (6f, 0.5f, GP));
                    break;
                case 10:
                    GP2.SetActive(true);
                    barrel.SetActive(true);
                    StartCoroutine (WaitHideIncrease (6f, 0.5f, GP2));
                    break;
                case 11:
                    GPattack.SetActive(true);

                    // Called every frame until the GP input arrives; AddGP stops adding at 3, so
                    // later calls leave the count unchanged.
                    levelMan.AddGP();
                    if (Input.GetButtonDown("GP Attack") || Input.GetAxis("GP Attack") > 0.2f) {
                        StartCoroutine(WaitHideIncrease(1f, 0.5f, GPattack));
                    }
                    break;
                case 12:
                    GPattack2.SetActive(true);

                    StartCoroutine(WaitHideIncrease(2f, 0.5f, GPattack2));
                    break;
                case 13:
                    obstacles.SetActive(true);
                    // Swaps the obstacle set and moves the subject to (-17, -7, 0) so the next
                    // step starts from a fixed place.
                    obstacle.SetActive(false);
                    stalagnate.SetActive(true);
                    subject.transform.position = new Vector3(-17, -7, 0);

                    StartCoroutine(WaitHideIncrease(4f, 0.5f, obstacles));
                    break;
                case 14:
                    obstacles2.SetActive(true);
                    // Unity's equality check reports a destroyed object as null, so this step ends
                    // once the stalagnate has been destroyed.
                    if (stalagnate == null) {
                        StartCoroutine(WaitHideIncrease(1f, 0.5f, obstacles2));
                    }
                    break;
                case 15:
                    stalagnatePieces.SetActive(false);

                    glassText.SetActive(true);
                    glass.SetActive(true);
                    subject.transform.position = new Vector3(-17, -7, 0);
                    
                    StartCoroutine(WaitHideIncrease(6f, 0.5f, glassText));
                    break;
                case 16:
                    end.SetActive(true);

                    StartCoroutine(WaitHideIncrease(5f, 0.5f, end));
                    break;
                case 17:
                    // The cursor is shown only when no controller is reported, meaning the
                    // joystick list is empty or its first name is empty.
                    if (Input.GetJoystickNames().Length == 0 || Input.GetJoystickNames()[0].Length == 0) {
                        Cursor.visible = true;
                    }
                    SceneManager.LoadScene(1);
                    break;
                
            }
        }
        
    }

    /// <summary>
    /// Waits time1 seconds, hides text, waits time2 seconds, then moves to the next step. Both
    /// waits use scaled time.
    /// </summary>
    IEnumerator WaitHideIncrease(float time1, float time2, GameObject text) {
        waiting = true;
        yield return new WaitForSeconds(time1);

        // The chime plays only for steps finished by player action. Timed steps (1, 4, 9, 10, 12,
        // 13, 15, 16) advance silently. For example, step 2 plays it and step 4 does not.
        if (state != 1 && state != 4 && state != 9 && state != 10 && state != 12 && state != 13 && state != 15 && state != 16) {
            done.Play();
        }
        
        // At the end of the glass step the whole glass is swapped for its shattered version before
        // the prompt hides.
        if (state == 15)
        {
            glass.SetActive(false);
            shatteredGlass.SetActive(true);
        }

        text.SetActive(false);
        yield return new WaitForSeconds(time2);

        // The state is changed before waiting is cleared, so Update's next pass acts on the new
        // step.
        state++;
        waiting = false;
    }
}
