/*
 * Starts the boss fight the first time something enters this trigger. It plays a sound, shows the
 * intro and slows time, then after the delay restores normal speed and tells the child OctoAI it
 * has seen the subject.
 */
using UnityEngine;
using System.Collections;

public class OctoSight : MonoBehaviour {

    AudioSource[] sounds;
    private bool seenIntro;
    [SerializeField]
    private GameObject octoIntro;

    void Start() {
        sounds = GetComponents<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D subj)
    {
        if (!seenIntro)
        {
            sounds[1].Play();
            Time.timeScale = 0.2f;
            octoIntro.SetActive(true);
            seenIntro = true;

            // WaitForSeconds uses scaled time, so at a scale of 0.2 the 1-second wait lasts about
            // 5 real seconds.
            StartCoroutine(WaitAndStartTime(1f));
        }
    }

    IEnumerator WaitAndStartTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        Time.timeScale = 1f;
        octoIntro.SetActive(false);
        sounds[0].Play();
        GetComponentInChildren<OctoAI>().SawSubject();
    }
}
