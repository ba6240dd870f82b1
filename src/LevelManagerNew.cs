/*
 * Zeroes a shared enemy counter when this component starts.
 */
using UnityEngine;

public class LevelManagerNew : MonoBehaviour
{
   public GameObject[] EnemiesArray;
   /// <summary>
   /// Static, so every instance shares one count.
   /// </summary>
   public static int EnemyNumber;
    void Start()
    {
        EnemyNumber = 0;
    }
}
