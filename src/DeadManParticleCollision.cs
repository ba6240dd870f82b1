/*
 * Damages the player by 0.1 for each particle collision reported on this object. Each one also
 * spawns a hit effect 7 units above the player's position, which is destroyed after one second.
 */
using UnityEngine;

public class DeadManParticleCollision : MonoBehaviour
{
    public GameObject deadvillinhitEffect;

    


    // Use this for initialization
    void Start()
    {


    }
    
   
    void OnParticleCollision(GameObject other)
    {
        if (other.tag == "Player")
        {

            other.GetComponent<PlayerHealthHandler>().ReducePlayerHealth(0.1f);
         
            GameObject hitEffect = Instantiate(deadvillinhitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 7, other.transform.position.z), Quaternion.identity);
            Destroy(hitEffect, 1);

            print("the player is hitting by particles");
        }


    }
}
