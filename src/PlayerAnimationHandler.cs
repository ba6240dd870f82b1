using UnityEngine;

public class PlayerAnimationHandler : MonoBehaviour
{
    public static bool kickOccured;
    public GameObject gola;
    public Transform golaSpawn;

    /// <summary>
    /// The kick button. kickScript clears kickOccured on the first enemy the kick touches.
    /// </summary>
    public void Kick()
    {
        GetComponent<Animator>().Play("kick");
        kickOccured = true;
    }

    /// <summary>
    /// The fire button of the second hero. Each projectile handles its own lifetime.
    /// </summary>
    public void Fire()
    {
        Instantiate(gola, golaSpawn.position, golaSpawn.rotation);
    }
}
