/*
 * When an Enemy-tagged object collides, activates the shattered glass object and destroys the
 * intact roof.
 */
using UnityEngine;

public class GlassRoof : MonoBehaviour
{

    [SerializeField] GameObject shatteredGlass;
    private void OnCollisionEnter2D(Collision2D thing)
    {
        if (thing.gameObject.tag == "Enemy")
        {   
            shatteredGlass.SetActive(true);
            Destroy(gameObject);
        }
        
    }

}
