/*
 * Turns on the back and front rain and its sound whenever something enters the trigger, then turns
 * them off 60 seconds after the last entry.
 */
using UnityEngine;

public class Rain : MonoBehaviour {

    private GameObject backRain;
    private GameObject frontRain;
    private float timer;
    private AudioSource sound;

    // Use this for initialization
    void Start () {
        backRain = transform.Find("BackRain").gameObject;
        frontRain = transform.Find("FrontRain").gameObject;
        sound = GetComponent<AudioSource>();
        timer = 0f;
    }

    void OnTriggerEnter2D(Collider2D collision) {
        // Resetting the timer on each entry makes the 60 seconds count from the most recent entry.
        timer = 0f;
        backRain.SetActive(true);
        frontRain.SetActive(true);
        sound.Play();
    }

    // Update is called once per frame
    void Update() {
        // The timer only advances while the rain is on, so it stops once the rain has been hidden.
        if (backRain.activeInHierarchy)
        {
            if (timer >= 60) {
                backRain.SetActive(false);
                frontRain.SetActive(false);
                sound.Stop();
            }
            timer += Time.deltaTime;
        }
    }
}
