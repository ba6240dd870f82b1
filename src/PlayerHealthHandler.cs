using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthHandler : MonoBehaviour
{
    public Slider healthItem;
    [HideInInspector]
    public bool playerdead;

    
    void Update()
    {
        // Health is stored as the slider's value. playerdead makes the level fail only once.
        if (healthItem.value <= 0 && !playerdead)
        {
            playerdead = true;

            GameManagerScript.Instance.GameFailedFunction();
        }
    }

    public void ReducePlayerHealth(float amount)
    {
        healthItem.value -= amount;
    }
}
