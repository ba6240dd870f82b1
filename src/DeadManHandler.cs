/*
 * Drives a laser enemy that chases the player once the static activation flag is set. Within range
 * it plays Fire and faces the player, and outside range it walks. It dies once its
 * EnemyHealthHandler reports death and idles after the player dies. Each frame, Update reads the
 * enemy's enemyDead flag and the player's playerdead flag. Which of its blocks runs depends on
 * those two flags, and StartLaser and StopLaser only toggle the laser object.
 */
using UnityEngine;
using UnityEngine.AI;

public class DeadManHandler : MonoBehaviour
{
    public GameObject laser;
    private NavMeshAgent agent;
    private Animator anim;
    private Animator panim;
    private GameObject Player;
    private bool called;
    private bool isDead;
    private bool walkStarted;
    private EnemyHealthHandler enemyhandl;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
        panim = Player.GetComponent<Animator>();
        // walkStarted starts false, so canwalk is set to true exactly once, on the first activated
        // frame.
        walkStarted = false;
        enemyhandl = GetComponent<EnemyHealthHandler>();
    }

    
    void Update()
    {
        if (ActivationScript.isActivated)
        {
            if (!walkStarted)
            {
                walkStarted = true;
                anim.SetBool("canwalk", true);
            }
            // The distance is taken once per frame, before the chase checks, and is used only for
            // the range test below.
            float dist = Vector3.Distance(transform.position, Player.transform.position);

            if (!enemyhandl.enemyDead && !Player.GetComponent<PlayerHealthHandler>().playerdead)
            {
                agent.SetDestination(Player.transform.position);
                // The fire range is 10 units past the agent's stopping distance: with a
                // stoppingDistance of 2, the enemy fires at 12 units or less and walks beyond
                // that. The destination is still refreshed every frame in either case.
                if (dist <= agent.stoppingDistance + 10 && !enemyhandl.enemyDead)
                {
                    anim.SetBool("canwalk", false);
                    // While the hit state is playing, Fire is not forced, so the hit reaction
                    // finishes, and the laser is hidden during it.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
                    {
                        anim.Play("Fire");
                    }
                    else
                    {
                        laser.SetActive(false);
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
            // called makes this block run once. Disabling the collider and removing the Rigidbody
            // stops the dead body from colliding while Death plays.
            if (enemyhandl.enemyDead && !called)
            {
                called = true;
                laser.SetActive(false);
                GetComponent<CapsuleCollider>().enabled = false;
                Destroy(GetComponent<Rigidbody>());
                anim.Play("Death");
            }
            if (Player.GetComponent<PlayerHealthHandler>().playerdead && !enemyhandl.enemyDead)
            {
                // Checking the current state first keeps idle from restarting every frame.
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.Play("idle");
                    laser.SetActive(false);
                }
            }
        }
    }

    public void StartLaser()
    {
        laser.SetActive(true);

    }
    public void StopLaser()
    {
        laser.SetActive(false);
    }
}
