/*
 * Drives one enemy through a state machine run from Update: standing, patrolling between minX and
 * maxX, following the subject, and shooting darts from gunEnd while the subject is inside its
 * trigger. Trigger enter and exit set subjectInRange, which every state reads, and one shared
 * timer paces both the state rolls and the shots. Outside callers use TakeDamage, Fall and
 * HitCeiling, and every death path ends in destruction. The first shot adds the enemy to
 * levelMan.underAttack, and each death path removes it again and counts the kill in
 * gameMan.enemiesKilled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    [SerializeField] private int startingHealth = 100;
    /// <summary>
    /// TakeDamage compares this value with the bands at 80, 50 and 20.
    /// </summary>
    public int currentHealth;

    /// <summary>
    /// Wound sprites shown at 80 or less, 50 or less, and 20 or less health. Each part's parent
    /// needs a SpriteRenderer.
    /// </summary>
    [SerializeField] List<GameObject> level1;
    [SerializeField] List<GameObject> level2;
    [SerializeField] List<GameObject> level3;

    /// <summary>
    /// The minimum seconds between shots while attacking; each shot resets the timer.
    /// </summary>
    [SerializeField] float timeBetweenAttacks = 0.5f;

    [SerializeField] ParticleSystem blood; 

    [SerializeField] GameObject subject;
    private SubjectHealth subjectHealth;
    [SerializeField] LevelManager levelMan;
    private GameManager gameMan;

    private Animator anim;

    private bool subjectInRange;
    private bool isDead;
    /// <summary>
    /// Stand and Patrol use this shared timer for their 3-second rolls, and Attack uses it to space
    /// shots. A state change does not reset it, so Attack can fire on its first frame.
    /// </summary>
    private float timer;

    /// <summary>
    /// Sounds by index are 0 death, 1 fall, 2 small dart, 3 big dart and 4 ceiling hit.
    /// </summary>
    private AudioSource[] sounds;

    [SerializeField] GameObject gunEnd;
    /// <summary>
    /// Chooses the dart prefab (1 small, 2 big) and the arm angle offset. In HitCeiling, 2 also
    /// hides the gun's parent.
    /// </summary>
    [SerializeField] private int gender;
    public GameObject arm;

    // States
    State currentState;

    //For Patrolling
    [SerializeField] float minX;
    [SerializeField] float maxX;
    bool facingRight;
    /// <summary>
    /// Patrol speed set in Awake; Follow uses its own fixed 14.
    /// </summary>
    float speed;
    /// <summary>
    /// Set by the first shot. It marks this enemy as counted in underAttack, so a death decrements
    /// the count at most once.
    /// </summary>
    bool sawSubject;

    /// <summary>
    /// Sets the starting state and caches components before any Update, trigger or damage call
    /// needs them. The subject field must be assigned.
    /// </summary>
    private void Awake()
    {
        facingRight = true;
        speed = 5f;
        currentState = State.Stand;
        subjectHealth = subject.GetComponent<SubjectHealth>();
        anim = GetComponent<Animator>();
        gameMan = (GameManager)FindObjectOfType(typeof(GameManager));
        currentHealth = startingHealth;
        sounds = GetComponents<AudioSource>();
        sawSubject = false;
    }
    
    // Only attack when the subject is close
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == subject.name)
        {
            subjectInRange = true;
        }
    }

    // Stop attacking if subject moves away
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == subject.name)
        {
            subjectInRange = false;
        }
    }

    /// <summary>
    /// Mirrors the enemy by negating localScale.x. It also negates sortingOrder on every
    /// SpriteRenderer under child 0's children 1 and 2 and under arm, so front and back layers
    /// swap; for example, order 3 becomes -3 and flips back to 3.
    /// </summary>
    private void Flip()
    {
        facingRight = !facingRight;
        Vector3 Scaler = transform.localScale;

        Scaler.x *= -1;

        transform.localScale = Scaler;
        
        var childRenderers = transform.GetChild(0).GetChild(1).GetComponentsInChildren<Transform>();
        var childRenderers2 = transform.GetChild(0).GetChild(2).GetComponentsInChildren<Transform>();
        var childRenderers3 = arm.GetComponentsInChildren<Transform>(true);
        foreach(var renderer in childRenderers){
            var thisRenderer = renderer.GetComponent<SpriteRenderer>();
            thisRenderer.sortingOrder *= -1;
        }
        foreach(var renderer in childRenderers2){
            var thisRenderer = renderer.GetComponent<SpriteRenderer>();
            thisRenderer.sortingOrder *= -1;
        }
        foreach(var renderer in childRenderers3){
            var thisRenderer = renderer.GetComponent<SpriteRenderer>();
            thisRenderer.sortingOrder *= -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // FSM for enemies
        switch(currentState)
        {
            // Each state sets its animator bool every frame, and the state's method clears the
            // bool when it leaves. State.Die has no case, so a dead enemy stops acting here.
            case State.Stand:
                transform.GetComponent<Animator>().SetBool("isStanding", true);
                Stand();
                break;

            case State.Patrol:
                transform.GetComponent<Animator>().SetBool("isPatrolling", true);
                Patrol();
                break;
            
            case State.Follow:
                transform.GetComponent<Animator>().SetBool("isFollowing", true);
                Follow();
                break;

            case State.Attack:
                transform.GetComponent<Animator>().SetBool("isAttacking", true);
                // While attacking, child 0's child 1 is hidden and the separate arm is shown;
                // leaving for Follow reverses this.
                transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                arm.SetActive(true);
                ArmFollowSubject();
                timer += Time.deltaTime;
                // A shot needs the timer elapsed, the subject in range, and both alive. If the
                // subject is in range but not ready, the enemy simply stays in Attack.
                if (timer >= timeBetweenAttacks && subjectInRange && currentHealth > 0 && subjectHealth.currentHealth > 0)
                {
                    Attack();
                }
                else if (!subjectInRange)
                {
                    transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                    arm.SetActive(false);
                    transform.GetComponent<Animator>().SetBool("isAttacking", false);
                    currentState = State.Follow;
                }
                break;
        }
    }

    // To set offsets to arm position so it is always pointing at the subject
    private void ArmFollowSubject()
    {
        // Vector3.Angle returns an unsigned angle from 0 to 180 against up. For example, a subject
        // level with the arm gives 90, so gender 1 sets 270 and any other gender sets 310.
        Vector3 targetD = subject.transform.position - arm.transform.position;
        targetD.Normalize();
        float headings = Vector3.Angle(targetD, Vector3.up);
        if (gender == 1) 
        {
            arm.GetComponent<ShootingArm>().setRotAngle(360f - headings);
        }
        else
        {
            arm.GetComponent<ShootingArm>().setRotAngle(400f - headings);
        }
    }

    // To set starting position the enemy will patrol from. 
    private void Stand()
    {
        // Spotting the subject needs it in range and not crouching.
        if (subjectInRange && !subject.GetComponent<SubjectControls>().crouching) 
        {
            transform.GetComponent<Animator>().SetBool("isStanding", false);
            currentState = State.Attack;
        }
        timer += Time.deltaTime;

        // Every 3 seconds of standing, Random.Range(0, 100) picks an integer from 0 to 99. Values
        // below 40, a 40 percent chance, start patrolling; otherwise the enemy stands for another
        // 3 seconds.
        if (timer >= 3)
        {
            float rndNum = Random.Range(0, 100);
            if (rndNum < 40)
            {
                transform.GetComponent<Animator>().SetBool("isStanding", false);
                currentState = State.Patrol;
                
            }
            timer = 0f;
        }
    }

    // To move the enemy back and forth in a specified range. 
    private void Patrol()
    {   
        if (subjectInRange && !subject.GetComponent<SubjectControls>().crouching) 
        {
            transform.GetComponent<Animator>().SetBool("isPatrolling", false);
            currentState = State.Attack;
        }

        // Flips only when past a bound while still facing outward. For example, maxX 10, x 10.2
        // and facingRight true flips once, and the changed facing stops it flipping again on the
        // next frame.
        if (transform.position.x >= maxX && facingRight || transform.position.x <= minX && !facingRight)
        {
            Flip();
        }
        transform.Translate(Vector3.right * Time.deltaTime * speed);
        timer += Time.deltaTime;

        if (timer >= 3)
        {
            float rndNum = Random.Range(0, 100);
            // Every 3 seconds, the enemy always stops if it is at a bound; otherwise it stops on a
            // 30 percent roll.
            if (transform.position.x >= maxX || transform.position.x <= minX || rndNum < 30)
            {
                transform.GetComponent<Animator>().SetBool("isPatrolling", false);
                currentState = State.Stand;
                
            }
            timer = 0f;
        }
    }

    // To move the enemy while following the subject back and forth in their range.
    // will follow regardless of obstacles
    private void Follow()
    {
        if (subjectInRange)
        {
            transform.GetComponent<Animator>().SetBool("isFollowing", false);
            currentState = State.Attack;
        }
        else
        {
            // Turns only when the subject is more than 10 units behind the facing side. For
            // example, facing right at x 50 with the subject at 38 gives 48 < 50, so it flips; the
            // slack keeps it from flipping every frame near the subject.
            if ((subject.transform.position.x + 10) < transform.position.x && facingRight || 
                (subject.transform.position.x - 10) >= transform.position.x && !facingRight)
            {
                Flip();
            }
            // Uses a fixed 14 units per second rather than speed.
            transform.Translate(Vector2.right*Time.deltaTime*14);
        }
    }

    // To attach bullet to the enemy and attack subject when in range and subject and enemy are alive
    private void Attack()
    {
        // The first shot counts this enemy in underAttack.
        if (!sawSubject)
        {
            levelMan.underAttack++;
            sawSubject = true;
        }
        timer = 0f;

        // d is the unit flight direction. rotatator points from the subject back to the gun and
        // becomes the dart's transform.right.
        Vector3 d = subject.transform.position - gunEnd.transform.position;
        d.Normalize();
        Vector3 rotatator = gunEnd.transform.position - subject.transform.position;

        // Any gender other than 1 or 2 spawns no dart, yet the timer was already reset.
        if (gender == 1)
        {
            GameObject bull;
            // Needs a SmallDart or BigDart prefab under a Resources folder. Setting pos and right
            // right after Instantiate works because the dart reads them in its Start.
            if((bull = (GameObject) Instantiate(Resources.Load("SmallDart"))) != null)
            {
                sounds[2].Play();
                bull.GetComponent<Dart>().SetDirection(d);
                bull.GetComponent<Dart>().pos = gunEnd.transform.position;
                bull.GetComponent<Dart>().right = rotatator;
            }
        }
        else if (gender == 2)
        {
            GameObject bull;
            if((bull = (GameObject) Instantiate(Resources.Load("BigDart"))) != null)
            {
                sounds[3].Play();
                bull.GetComponent<Dart>().SetDirection(d);
                bull.GetComponent<Dart>().pos = gunEnd.transform.position;
                bull.GetComponent<Dart>().right = rotatator;
            }
        }
    }

    /// <summary>
    /// Ignored once dead. Damage to an enemy that has not shot yet sends it into Follow. For
    /// example, 100 minus 30 leaves 70, which shows level1; a further 25 leaves 45, which adds
    /// level2, since parts already shown stay active.
    /// </summary>
    public void TakeDamage(int amount)
    {
        if (!isDead)
        {
            if (!sawSubject)
            {
                transform.GetComponent<Animator>().SetBool("isPatrolling", false);
                transform.GetComponent<Animator>().SetBool("isStanding", false);
                currentState = State.Follow;
            }
            blood.Play();
            currentHealth -= amount;

            if (currentHealth <= 0)
            {
                // With Die set, Update no longer runs any state.
                currentState = State.Die;
                isDead = true;
                Die();
            }
            else if (currentHealth <= 20)
            {
                foreach (var part in level3)
                {
                    // Draws each wound part one sorting order above its parent sprite, read at the
                    // moment of the hit.
                    part.GetComponent<SpriteRenderer>().sortingOrder = part.transform.parent.GetComponent<SpriteRenderer>().sortingOrder + 1;
                    part.SetActive(true);
                }
            }
            else if (currentHealth <= 50)
            {
                foreach (var part in level2)
                {
                    part.GetComponent<SpriteRenderer>().sortingOrder = part.transform.parent.GetComponent<SpriteRenderer>().sortingOrder + 1;
                    part.SetActive(true);
                }
            }
            else if (currentHealth <= 80)
            {
                foreach (var part in level1)
                {
                    part.GetComponent<SpriteRenderer>().sortingOrder = part.transform.parent.GetComponent<SpriteRenderer>().sortingOrder + 1;
                    part.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// The level manager is told at once, but gameMan.enemiesKilled rises only when the 5-second
    /// coroutine ends, just before destruction.
    /// </summary>
    private void Die()
    {
        isDead = true;
        if (sawSubject)
        {
            sawSubject = false;
            levelMan.underAttack--;
            levelMan.AnotherEnemyDied();
        }
        sounds[0].Play();
        anim.SetTrigger("die");
        StartCoroutine(WaitAndDestroy(5f));
        blood.Stop();
        
    }
    
    IEnumerator WaitAndDestroy(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        gameMan.enemiesKilled += 1;
        Destroy(gameObject);
    }

    /// <summary>
    /// Removes the enemy at once with no sound or animation, and counts the kill immediately.
    /// </summary>
    public void DieSilent()
    {
        if (sawSubject)
        {
            sawSubject = false;
            levelMan.underAttack--;
            levelMan.AnotherEnemyDied();
        }
        gameMan.enemiesKilled += 1;
        Destroy(gameObject);
    }

    /// <summary>
    /// Plays the fall animation and sound 1 unless dead; HitCeiling later stops that sound.
    /// </summary>
    public void Fall()
    {
        if (!isDead)
        {
            anim.SetTrigger("fall");
            sounds[1].Play();
        }
    }

    /// <summary>
    /// A crush death, ignored once dead. It halts the state machine, plays the ceiling animation,
    /// sound and blood, and destroys the enemy after 1 second, counting the kill at that point.
    /// </summary>
    public void HitCeiling()
    {
        if (isDead)
        {
            return;
        }
        isDead = true;
        currentState = State.Die;
        sounds[1].Stop();
        if (gender == 2)
        {
            gunEnd.transform.parent.gameObject.SetActive(false);
        }
        anim.SetTrigger("hitCeiling");
        sounds[4].Play();
        blood.Play();
        if (sawSubject)
        {
            sawSubject = false;
            levelMan.underAttack--;
            levelMan.AnotherEnemyDied();
        }
        StartCoroutine(WaitAndDestroy(1f));
    }

}

/// <summary>
/// Update acts on Stand, Patrol, Follow and Attack only.
/// </summary>
public enum State
{
    Stand,
    Patrol, 
    Follow,
    Attack, 
    Cover, 
    Die
}
