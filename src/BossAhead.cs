/*
 * Plays the attached sound when something enters the trigger, then destroys the BoxCollider2D so
 * that collider does not replay it.
 */
using UnityEngine;

public class BossAhead : MonoBehaviour
{
    private AudioSource sound;
    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D subject)
    {
        sound.Play();
        Destroy(GetComponent<BoxCollider2D>());
    }


}
