/*
 * Sets the door animator's open and close triggers and plays a matching sound for each. Start must
 * run before either call, because it caches the components.
 */
using UnityEngine;

public class DoorSound : MonoBehaviour
{   
    private AudioSource[] doorSounds;
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        // The first AudioSource plays on open and the second on close.
        doorSounds = GetComponents<AudioSource>();
        anim = GetComponent<Animator>();
    }
    public void OpenDoor()
    {
        anim.SetTrigger("open");
        doorSounds[0].Play();
    }
    public void CloseDoor()
    {
        anim.SetTrigger("close");
        doorSounds[1].Play();
    }

}
