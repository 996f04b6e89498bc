/*
 * Controls an octopus boss through states. SawSubject starts Attack. In Attack the boss turns to
 * face the subject and moves toward it along x. WaitAndState alternates Attack and Block on a
 * timer: tentacle damage is set on entering Attack and cleared in Block. Tentacles report their
 * deaths through TentacleDies. The last one calls Die, which stops the cycle, opens the linked
 * door and destroys the parent object.
 */
using UnityEngine;
using System.Collections;

public class OctoAI : MonoBehaviour {

    [SerializeField]
    private GameObject subject;
    [SerializeField]
    private int damage;
    [SerializeField]
    private DoorSound door;
    
    /// <summary>
    /// Remaining tentacle count, starting at 8 and lowered by TentacleDies.
    /// </summary>
    private int tentacles;
    private Animator anim;
    private float velocity;
    private bool facingRight;

    AudioSource[] sounds;

    enum OctoState
    {
        Wait,
        Attack,
        Block,
        Die
    }
    private OctoState state;
    /// <summary>
    /// True while a WaitAndState coroutine runs; it keeps Attack and Block from starting more
    /// timers.
    /// </summary>
    private bool waiting;

  // Use this for initialization
	void Start () {
        tentacles = 8;
        anim = GetComponentInParent<Animator>();
        sounds = GetComponents<AudioSource>();
        velocity = 0.5f;
        facingRight = false;
        state = OctoState.Wait;
	}

    public void SawSubject()
    {
        state = OctoState.Attack;
    }
	
	// Update is called once per frame
	void Update () {
        switch (state)
        {
            case OctoState.Attack:
                Attack();
                break;
            case OctoState.Block:
                if (!waiting)
                {
                    Block();
                }
                break;
            case OctoState.Die:
                Die();
                break;
        }
	}

    void Attack()
    {
        // Flips when the subject is on the side the boss is not facing, using the parent's x
        // position.
        if ((subject.transform.position.x > transform.parent.position.x && !facingRight) || (subject.transform.position.x < transform.parent.position.x && facingRight))
        {
            Flip();
        }

        // SmoothDamp moves the x toward the subject over a smooth time of 3 seconds, carrying its
        // speed between frames in velocity.
        float xPos = Mathf.SmoothDamp(transform.parent.position.x, subject.transform.position.x, ref velocity, 3);
        Vector3 pos = new Vector3(xPos, transform.parent.position.y, transform.parent.position.z);

        // Slerp clamps its t to 1, so once Time.time passes one second the parent moves straight
        // to the damped position each frame.
        transform.parent.position = Vector3.Slerp(transform.parent.position, pos, Time.time);

        if (!waiting)
        {
            // Starts the switch to Block and arms the tentacles with this boss's damage in the
            // same frame.
            StartCoroutine(WaitAndState(5f, OctoState.Block));

            foreach (OctoTentacle tentacle in GetComponentsInChildren<OctoTentacle>())
            {
                tentacle.damage = damage;
            }
        }
    }

    private void Flip()
    {
        facingRight = !facingRight;

        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }

    void Block()
    {
        foreach (OctoTentacle tentacle in GetComponentsInChildren<OctoTentacle>())
        {
            tentacle.damage = 0;
        }

        anim.SetBool("block", true);

        StartCoroutine(WaitAndState(5f, OctoState.Attack));        
    }

    /// <summary>
    /// The state changes after seconds plus one more second, so each Attack and Block phase lasts
    /// six seconds. The sound plays one second before the change.
    /// </summary>
    IEnumerator WaitAndState(float seconds, OctoState newState)
    {
        waiting = true;
        yield return new WaitForSeconds(seconds);
        sounds[1].Play();
        yield return new WaitForSeconds(1f);
       
        // Block's animator flag is cleared only when leaving Block, so the animation returns to
        // normal as Attack resumes.
        if (state == OctoState.Block)
        {
            anim.SetBool("block", false);
        }
        state = newState;

        waiting = false;
    }

    public void Panic()
    {
        anim.SetTrigger("panic");
    }

    public void Die()
    {
        // Setting Wait first stops Update from running Attack, Block or Die again.
        // StopAllCoroutines cancels any pending state change.
        state = OctoState.Wait;
        StopAllCoroutines();
        anim.SetTrigger("die");
        StartCoroutine(WaitAndDestroy(2.5f));
        door.OpenDoor();
    }

    IEnumerator WaitAndDestroy(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        Destroy(transform.parent.gameObject);
    }

    public void TentacleDies()
    {
        sounds[1].Play();
        tentacles--;
    }

    public int GetTentacleCount()
    {
        return tentacles;
    }
}
