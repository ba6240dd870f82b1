/*
 * Runs the main menu: it shows and hides the player-selection, level-selection, loading and exit
 * panels as buttons are pressed, and plays a button sound on each press. Start unlocks level
 * buttons from the saved "LevelsCompleted" count, fetches Heyzap video ads, and opens level
 * selection directly when MainManger.isNext is set. The chosen player and level go into static
 * fields, which keep their values after the GamePlay scene loads. Interstitial ads show on most
 * back actions.
 */
using UnityEngine;
using  UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuHandler : MonoBehaviour
{
    /// <summary>
    /// Set by PlayerSelectionFunction before LevelFunction loads GamePlay, where the static value
    /// is still readable.
    /// </summary>
    public static int playerNum;
    public static int levelnumber;

    public GameObject PlayerSelection, LevelSelection, LoadingPanel, exitPanel;
    public Button[] LevelButtons;
    public Button GirlButton;
    AudioSource buttonSound;
    public GameObject lockbutton,circle,unlocktext;
    public Button pantherPlay;
    public GameObject LockedText;
    public GameObject[] characters;

    // Use this for initialization
    void Start()
    {
        //<Heyzap>
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        Heyzap.HZVideoAd.Fetch();
        Heyzap.HZIncentivizedAd.Fetch();
        //</Heyzap>

        buttonSound = GetComponent<AudioSource>();
        
        // The bound is inclusive, so one level past the completed count is playable: with
        // LevelsCompleted = 2, buttons 0, 1 and 2 unlock. With no saved key, GetInt returns 0 and
        // only the first unlocks. LevelButtons needs at least LevelsCompleted + 1 entries.
        for (int i=0;i<=PlayerPrefs.GetInt("LevelsCompleted");i++)
        {
            LevelButtons[i].interactable = true;
            LevelButtons[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        // pantherPlay stays locked until five levels are completed.
        if(PlayerPrefs.GetInt("LevelsCompleted")>=5)
        {
            pantherPlay.interactable = true;
            LockedText.SetActive(false);
        }
            


        // The flag is cleared right away so that skipping to level selection, and the rewarded ad,
        // happen only once per time it is set.
        if (MainManger.isNext)
        {
            MainManger.isNext = false;
            PlayerSelection.SetActive(false);
            LevelSelection.SetActive(true);
            if (Heyzap.HZIncentivizedAd.IsAvailable())
            {
                Heyzap.HZIncentivizedAd.Show();
            }
        }
    }

    public void GirlTextButton()
    { 
        unlocktext.SetActive(true);
        // Resets the alpha to fully opaque so the text is visible each time it is shown.
        unlocktext.GetComponent<CanvasRenderer>().SetAlpha(1f);
    }

    bool one=true;
    // Update is called once per frame
    void Update()
    {
        

    }


    public void selectionback() {
        PlayerSelection.SetActive(false);
        buttonSound.Play();
        Heyzap.HZInterstitialAd.Show();
    }

    public void LevelBack() {
        LevelSelection.SetActive(false);
        PlayerSelection.SetActive(true);
        buttonSound.Play();
        Heyzap.HZInterstitialAd.Show();
    }
    
    public void Play()
    {
        PlayerSelection.SetActive(true);
        buttonSound.Play();
    }

    public void Back()
    {
        PlayerSelection.SetActive(false);
        buttonSound.Play();
        Heyzap.HZInterstitialAd.Show();
    }

    public void RateUs()
    {
        buttonSound.Play();
        // Application.identifier makes the link point to this app's own store page.
        Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
    }

    public void MoreGames()
    {
        
        buttonSound.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio+Apps");
    }

    public void Exit()
    {
        
        buttonSound.Play();
        exitPanel.SetActive(true);
    }
    public void Yes()
    {
        
        buttonSound.Play();
        Application.Quit();
    }
    public void No()
    {
      Heyzap.HZInterstitialAd.Show();
      buttonSound.Play();
        exitPanel.SetActive(false);
    }

    public void PlayerSelectionFunction(int pnumber)
    {
        playerNum = pnumber;
        PlayerSelection.SetActive(false);
        LevelSelection.SetActive(true);
        buttonSound.Play();
    }

    public void LevelFunction(int levelnum)
    {
        levelnumber = levelnum;
        // LoadingPanel is enabled before the scene load is requested.
        LoadingPanel.SetActive(true);
        buttonSound.Play();
        SceneManager.LoadScene("GamePlay");
    }
    public void Prev()
    {
        buttonSound.Play();

        // Only the first two characters are toggled, so Prev and Next behave the same. If neither
        // is active, nothing changes.
        if (characters[0].activeSelf)
        {
            characters[0].SetActive(false);
            characters[1].SetActive(true);

        }
        else if (characters[1].activeSelf)
        {
            characters[0].SetActive(true);
            characters[1].SetActive(false);
        }
            
        
    }
    public void Next()
    {
        buttonSound.Play();
        if (characters[0].activeSelf)
        {
            characters[0].SetActive(false);
            characters[1].SetActive(true);
        }
        else if (characters[1].activeSelf)
        {
            characters[0].SetActive(true);
            characters[1].SetActive(false);
        }
    }
}
