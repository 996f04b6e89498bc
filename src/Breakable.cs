/*
 * On collision with a Player-tagged object, activates the pieces object and destroys the intact
 * one.
 */
using UnityEngine;

public class Breakable : MonoBehaviour
{

    [SerializeField] GameObject pieces;
    private void OnCollisionEnter2D(Collision2D thing)
    {
        if (thing.gameObject.tag == "Player")
        {   
            pieces.SetActive(true);
            Destroy(gameObject);
        }
        
    }

}
