/*
 * Drives a melee enemy that chases the player once the static activation flag is set. Within 5
 * units past its stopping distance it plays Fire and faces the player, and otherwise it walks. It
 * then dies or idles based on its EnemyHealthHandler and the player's playerdead flag. Start sets
 * walkStarted to true, so the block in Update that sets canwalk never runs for this enemy.
 * EnableHammer and DisableHammer toggle the hammer's BoxCollider.
 */
using UnityEngine;
using UnityEngine.AI;


public class cowBoyHandler : MonoBehaviour
{
    private NavMeshAgent agent;
    private Animator anim;
    private Animator panim;
    private GameObject Player;
    private bool called;
    private bool isDead;
    private bool walkStarted;
    private EnemyHealthHandler enemyhandl;
    public GameObject hammer;
    
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
       
        Player = GameObject.FindGameObjectWithTag("Player");
        panim = Player.GetComponent<Animator>();
        walkStarted = true;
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
            float dist = Vector3.Distance(transform.position, Player.transform.position);

            if (!enemyhandl.enemyDead && !Player.GetComponent<PlayerHealthHandler>().playerdead)
            {
                agent.SetDestination(Player.transform.position);
                // With a stoppingDistance of 2, the enemy attacks at 7 units or less and walks
                // beyond that.
                if (dist <= agent.stoppingDistance + 5 && !enemyhandl.enemyDead)
                {
                    anim.SetBool("canwalk", false);
                    // A playing hit state is not cut off by Fire.
                    if (!anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
                    {
                        anim.Play("Fire");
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
            // called makes the collider disable, Rigidbody removal and Death animation happen
            // once.
            if (enemyhandl.enemyDead && !called)
            {
                called = true;

                GetComponent<CapsuleCollider>().enabled = false;
                Destroy(GetComponent<Rigidbody>());
                anim.Play("Death");
            }
            if (Player.GetComponent<PlayerHealthHandler>().playerdead && !enemyhandl.enemyDead)
            {
                // The state check keeps idle from being restarted each frame.
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
                {
                    anim.Play("idle");

                }
            }
        }
    }
    public void EnableHammer()
    {
        // The hammer's BoxCollider can only register hits between a call to this method and a call
        // to DisableHammer.
        hammer.GetComponent<BoxCollider>().enabled = true;
    }

    public void DisableHammer()
    {
        hammer.GetComponent<BoxCollider>().enabled = false;
    }

}
