/*
 * Moves this object 2 units along its local forward axis each frame and destroys it after 3
 * seconds. When its particles hit something tagged Enemy, that enemy plays hit, loses 10 health
 * and gets a hit effect 5 units above it.
 */
using UnityEngine;

public class LarkiKagolaMovement : MonoBehaviour
{
    public GameObject hitEffect;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject,3);
    }
    
    void Update()
    {
        transform.Translate(Vector3.forward * 2);
    }

    void OnParticleCollision(GameObject other)
    {
        print(other.name);

        if (other.CompareTag("Enemy"))
        {
            
            other.GetComponent<Animator>().Play("hit");
            other.GetComponent<EnemyHealthHandler>().ReduceHealth(10);
            Instantiate(hitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z), Quaternion.identity);

        }

        
    }
}
