/*
 * A projectile that its spawner sets up. The spawner assigns pos, right and the direction before
 * Start runs, and Start then places and orients the dart. Each frame it moves along direction at
 * speed in world space. On any trigger contact it damages the subject if that is what it hit, and
 * it always destroys itself.
 */
using UnityEngine;

public class Dart: MonoBehaviour
{
    private GameObject subject;
    private Vector3 direction;
    [SerializeField] private int damage;
    [SerializeField] private float speed;
    public Vector3 pos; 
    public Vector3 right;

    public void SetDirection(Vector3 dir)
    {
        direction = dir;
    }
    // Start is called before the first frame update
    void Start()
    {
        subject = GameObject.Find("Subject");
        transform.position = pos;
        transform.right = right;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(direction.x * speed * Time.deltaTime, direction.y * speed * Time.deltaTime, direction.z * speed * Time.deltaTime, Space.World);
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.name == subject.name)
        {
            subject.GetComponent<SubjectHealth>().TakeDamage(damage);
        }
        Destroy(gameObject);
    }
}
