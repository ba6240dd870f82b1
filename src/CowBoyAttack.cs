/*
 * Deals melee damage when a trigger collider on this object touches a living player: it takes 2
 * health, plays the player's hit animation and plays this object's audio clip.
 */
using UnityEngine;

public class CowBoyAttack : MonoBehaviour
{
    GameObject PlayerHealth;
    
    void Start()
    {
        PlayerHealth = GameObject.Find("phealth");
    }

    
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && !other.GetComponent<PlayerHealthHandler>().playerdead)
        {
            other.GetComponent<PlayerHealthHandler>().ReducePlayerHealth(2);

            other.GetComponent<Animator>().Play("hit");


           GetComponent<AudioSource>().Play();
            print("Player Hitted");

        }
    }

   
}
