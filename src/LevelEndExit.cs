/*
 * Ends the level. Entering the trigger fades the screen to black and brings in the thank-you text,
 * title, quit text and quit and restart buttons through their animator triggers. It then turns off
 * player keys and, three seconds later, freezes game time.
 */
using UnityEngine;
using System.Collections;

public class LevelEndExit : MonoBehaviour {
    [SerializeField]
    private Animator blackImage;
    [SerializeField]
    private Animator thxTextAnim;
    [SerializeField]
    private GameObject thxText;
    [SerializeField]
    private Animator quitTextAnim;
    [SerializeField]
    private GameObject quitText;
    [SerializeField]
    private Animator no205Anim;
    [SerializeField]
    private GameObject no205;
    [SerializeField]
    private Animator quitButtonAnim;
    [SerializeField]
    private GameObject quitButton;
    [SerializeField]
    private Animator restartButtonAnim;
    [SerializeField]
    private GameObject restartButton;
    [SerializeField]
    private GameObject subject;

    void OnTriggerEnter2D()
    {
        blackImage.SetTrigger("black");

        // Each object is switched on before its trigger is set, so its Animator is active to play
        // the reveal.
        thxText.SetActive(true);
        thxTextAnim.SetTrigger("thx");
        no205.SetActive(true);
        no205Anim.SetTrigger("no205");
        quitText.SetActive(true);
        quitTextAnim.SetTrigger("quitText");
        quitButton.SetActive(true);
        quitButtonAnim.SetTrigger("quitButton");
        restartButton.SetActive(true);
        restartButtonAnim.SetTrigger("restartButton");


        StartCoroutine(WaitAndStop(3f));
    }

    IEnumerator WaitAndStop(float seconds)
    {
        subject.GetComponent<SubjectControls>().keysEnabled = false;
        yield return new WaitForSeconds(seconds);

        // With timeScale at 0, scaled time, physics and scaled animation stop, and the buttons
        // just shown are left as the way to continue.
        Time.timeScale = 0;
    }
}
