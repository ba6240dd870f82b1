/*
 * Drives a ranged enemy that chases the player once the static activation flag is set. Within
 * range it plays Fire and faces the player, and beyond range it plays Walk. Death and player death
 * switch it to Death or idle, based on its EnemyHealthHandler and the player's playerdead flag.
 * GirlFireStart is the only code here that spawns attacks: it places a new effect and a new copy
 * of gola at golaSpawn.
 */
using UnityEngine;
using UnityEngine.AI;

public class GirlVillianHandler : MonoBehaviour
{

    public GameObject gola;
    public GameObject effect;
    public Transform golaSpawn;
    private NavMeshAgent agent;
    private Animator anim;
    private Animator panim;
    private GameObject Player;
    private bool called;
    private bool isDead;
    private bool walkStarted;
    private EnemyHealthHandler enemyhandl;
    // Use this for initialization
    void Start()
    {
        // walkStarted starts false, so canwalk is set to true exactly once, on the first activated
        // frame.
        walkStarted = false;
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
        panim = Player.GetComponent<Animator>();
        enemyhandl = GetComponent<EnemyHealthHandler>();
    }

    // Update is called once per frame
    void Update()
    {
        if (ActivationScript.isActivated)
        {
            if (!walkStarted)
            {
                walkStarted = true;
                anim.SetBool("canwalk", true);
            }
            // The distance is measured before the branches and is used only for the range test.
            float dist = Vector3.Distance(transform.position, Player.transform.position);

            if (!enemyhandl.enemyDead && !Player.GetComponent<PlayerHealthHandler>().playerdead)
            {
                agent.SetDestination(Player.transform.position);
                // The enemy switches to firing within 10 units past the stopping distance. For
                // example, with a stoppingDistance of 3 it fires at 13 units or less and otherwise
                // walks toward the player.
                if (dist <= agent.stoppingDistance + 10 && !enemyhandl.enemyDead)
                {
                    anim.SetBool("canwalk", false);
                    // Fire is not forced while hit is playing, so a hit reaction from the player's
                    // attacks plays out first.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
                    {
                        anim.Play("Fire");
                    }
                    else
                    {
                    }
                    transform.LookAt(Player.transform.position);


                }
                else if (!enemyhandl.enemyDead)
                {
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Walk"))
                    {
                        anim.Play("Walk");
                    }



                }
            }
            // called limits the death sequence to one run. The collider is disabled and the
            // Rigidbody removed so the body stops colliding, then Death plays and the gola object
            // is deactivated.
            if (enemyhandl.enemyDead && !called)
            {
                called = true;
                
                GetComponent<CapsuleCollider>().enabled = false;
                Destroy(GetComponent<Rigidbody>());
                anim.Play("Death");
                 gola.SetActive(false);
            }
            // After the player dies, a living enemy only idles. Chasing and attacking stopped earlier
            // because of the playerdead check.
            if (Player.GetComponent<PlayerHealthHandler>().playerdead && !enemyhandl.enemyDead)
            {
                // The state check avoids restarting idle every frame.
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.Play("idle");
                  
                }
            }
        }
    }

    /// <summary>
    /// Each call creates a new effect and a new gola at the spawn point's position and rotation.
    /// Nothing here keeps references to them afterward.
    /// </summary>
    public void GirlFireStart()
    {

        Instantiate(effect, golaSpawn.position, golaSpawn.rotation);
        Instantiate(gola, golaSpawn.position, golaSpawn.rotation);

    }

    
    public void GirlFireStop()
    {
    }
    
        
    
}
