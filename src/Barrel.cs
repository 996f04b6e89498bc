/*
 * Any trigger contact calls AddGP and then destroys this barrel.
 */
using UnityEngine;

public class Barrel : MonoBehaviour
{
    [SerializeField] LevelManager levelman;
    void OnTriggerEnter2D(Collider2D collision)
    {
        levelman.AddGP();
        Destroy(gameObject);
    }

}
