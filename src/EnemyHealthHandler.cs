/*
 * Keeps an enemy's health in a UI Slider. ReduceHealth lowers the slider value, and Update, on the
 * first frame it reads 0 or less, sets enemyDead, tells the game manager once and destroys the
 * enemy six seconds later. Start also prefetches two kinds of ads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Heyzap;

public class EnemyHealthHandler : MonoBehaviour
{
    public Slider healthItem;
    [HideInInspector]
    public bool enemyDead;
    public GameObject LevelCompleted;
    private bool called;
   

    
    void Start()
    {
        enemyDead = false;
        called = false;

        HZIncentivizedAd.Fetch();
        HZVideoAd.Fetch();
      
    }

   
    void Update()
    {
        if(healthItem.value <= 0 && !called)
        {
            called = true;
            enemyDead = true;

            GameManagerScript.Instance.EnemyKilled();
            Destroy(gameObject, 6);
        }
    }
   
   public void ReduceHealth(float amount)
    {
       
        healthItem.value -= amount;
     
    }
}
