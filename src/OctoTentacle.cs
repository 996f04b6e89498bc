/*
 * One tentacle of the octopus boss. It damages the subject on contact by the damage value that
 * OctoAI sets, and it takes hits until its health is used up. It then reports to the parent's
 * OctoAI, which either dies or panics, and removes itself.
 */
using UnityEngine;

public class OctoTentacle : MonoBehaviour {

    [SerializeField]
    private int health;
    [SerializeField]
    private ParticleSystem blood;

    public int damage;

    private GameObject subject;

	// Use this for initialization
	void Start () {
        subject = GameObject.Find("Subject");
	}

    void OnTriggerEnter2D(Collider2D target)
    {
        // Matches by name against the object found as "Subject" in Start.
        if (target.gameObject.name == subject.name)
        {
            subject.GetComponent<SubjectHealth>().TakeDamage(damage);
        }
    }

    public void TakeDamage(int amount)
    {
        health -= amount;
        blood.Play();

        // The parent's count is lowered first, so reaching zero here means this was the last
        // tentacle and the boss dies instead of panicking.
        if (health <= 0)
        {
            transform.parent.GetComponent<OctoAI>().TentacleDies();
            if (transform.parent.GetComponent<OctoAI>().GetTentacleCount() <= 0)
            {
                transform.parent.GetComponent<OctoAI>().Die();
            }
            else
            {
                transform.parent.GetComponent<OctoAI>().Panic();
            }
            Destroy(gameObject);
        }
    }
}
