/*
 * Sets up a level scene. On Awake it shows the first mission panel, prefetches ads, registers the
 * static Instance, and places the hero chosen in the main menu at the spawn point for the current
 * level. Its public methods serve as UI handlers for the mission panel, pause, resume, restart,
 * returning home and moving to the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Heyzap;
public class MainManger : MonoBehaviour
{
    public GameObject[] Players;
    public GameObject[] HeroMissionPanels;
    public Sprite[] enemySprites;
    public Transform[] PlayerPositions;
    public Image enemyImage;
    public GameObject PausePanel;
    public static bool isNext;

    public static MainManger Instance;

    bool called;

    void Awake()
    {
        HeroMissionPanels[0].SetActive(true);
        HZIncentivizedAd.Fetch();
        HZVideoAd.Fetch();
        // Only the first instance is kept, and later ones do not replace it.
        if (Instance == null)
        {
            Instance = this;
        }


        Players[MainMenuHandler.playerNum].SetActive(true);
        // levelnumber counts from 1, so level 1 uses PlayerPositions[0]. Both playerNum and
        // levelnumber - 1 must be valid indexes into their arrays.
        Players[MainMenuHandler.playerNum].transform.position = PlayerPositions[MainMenuHandler.levelnumber - 1].position;

        }
    // Use this for initialization
    void Start()
    {

        isNext = false;
       
        
    }

    // Update is called once per frame
    void Update()
    {


    }
    public void Okay()
    {
        HeroMissionPanels[0].SetActive(false);
    }

 

    public void Pause()
    {
        // A timeScale of 0 freezes physics and animation. Resume, Restart and Home set it back to 1.
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }

    }

    public void Resume()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);

    }
    public void Restart()
    {
        Time.timeScale = 1;
        // timeScale is reset before the reload because it is a global setting that stays at 0
        // across scene loads.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Home()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MAINMENU");

        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
    }

    public void Next()
    {
        // isNext is set true only here and is reset to false in Start.
        isNext = true;
        SceneManager.LoadScene("MAINMENU");

    }
}
