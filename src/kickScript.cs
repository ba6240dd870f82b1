/*
 * Applies a kick when this trigger touches an Enemy while the static
 * PlayerAnimationHandler.kickOccured flag is set.
 */
using UnityEngine;
using Invector;

public class kickScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("Enemy") && PlayerAnimationHandler.kickOccured)
        {
            // The flag is cleared before damage is applied, so one kick hurts only the first enemy
            // collider entered.
            PlayerAnimationHandler.kickOccured = false;
            // Enemies that have a v_AIController lose 10 from currentHealth and get the
            // HitReaction trigger. All other enemies play hit and lose 10 through
            // EnemyHealthHandler.ReduceHealth.
            if (other.GetComponent<v_AIController>() != null)
            {
                other.gameObject.GetComponent<Animator>().SetTrigger("HitReaction");
                other.GetComponent<v_AIController>().currentHealth -= 10;
            }
            else
            {
                other.gameObject.GetComponent<Animator>().Play("hit");
                other.GetComponent<EnemyHealthHandler>().ReduceHealth(10);
            }
            GetComponent<AudioSource>().Play();
            print("Kicked");
        }
         
         
        
    }
}
