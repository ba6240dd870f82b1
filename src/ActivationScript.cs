using UnityEngine;

public class ActivationScript : MonoBehaviour
{
    public static bool isActivated;

    void Start()
    {
        // Static value outlives scene loads, so each level's enemies start idle.
        isActivated = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // The enemies stay idle until the player enters this trigger.
        if (other.gameObject.CompareTag("Player"))
        {
            isActivated = true;
        }
    }
}
