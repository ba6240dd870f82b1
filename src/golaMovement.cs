/*
 * Moves this object 2 units forward per frame and destroys it after one second. On a particle
 * collision with the Player-tagged object, it takes 3 health and spawns a hit effect 5 units above
 * the player.
 */
using UnityEngine;

public class golaMovement : MonoBehaviour
{
    private GameObject PlayerHealth;
    public GameObject golahitEffect;
    // Use this for initialization
    void Start()
    {
        PlayerHealth = GameObject.Find("phealth");
        Destroy(gameObject, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * 2);
    }

    void OnParticleCollision(GameObject other)
    {
        print(other.GetComponent<Collider>().gameObject.name);
        if (other.GetComponent<Collider>().gameObject.CompareTag("Player"))
        {
            
            other.GetComponent<PlayerHealthHandler>().ReducePlayerHealth(3);
            Instantiate(golahitEffect, new Vector3(other.transform.position.x, other.transform.position.y + 5, other.transform.position.z), Quaternion.identity);

        }
        
        // The object is destroyed after any particle collision, player or not, so each copy can
        // land at most one hit.
        Destroy(gameObject);
    }
}
