/*
 * Treats anything that collides as an enemy and crushes it through HitCeiling.
 */
using UnityEngine;

public class Ceiling : MonoBehaviour
{

    private void OnCollisionEnter2D(Collision2D enemy)
    {
        EnemyAI enmAI = enemy.transform.GetComponent<EnemyAI>();
        enmAI.HitCeiling();
    }

}
