/*
 * Runs one level as a chain of enemies revealed one at a time. Start shows the chosen level and
 * its first enemy. Each EnemyKilled call counts a kill and reveals the next enemy until the target
 * is met. Completion or failure then shows a panel and an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
	public GameObject CompletedPanel , FailedPanel;
	public int[] EnemiesToKill;
	[HideInInspector]public int EnemiesKilled;
	public GameObject[] LevelObjects;
	public Transform[] spawnPoints;
	public static GameManagerScript Instance;
	private int EnemyNumber;
	public Text showNum;



	void Awake()
	{
		// The first instance keeps the static slot, and later ones don't replace it.
		if(Instance==null)
		{
			Instance =this;
		}
		Heyzap.HZVideoAd.Fetch ();
		Heyzap.HZIncentivizedAd.Fetch ();
		EnemyNumber = 0;
	}

	// Use this for initialization
	
	void Start ()
	{
		// levelnumber is 1-based, so level 1 reads index 0 of each per-level array.
		LevelObjects [MainMenuHandler.levelnumber - 1].SetActive (true);
		LevelObjects [MainMenuHandler.levelnumber - 1].GetComponent<LevelManagerNew> ().EnemiesArray [EnemyNumber].SetActive (true);

		showNum.text = EnemiesKilled + "/" + EnemiesToKill [MainMenuHandler.levelnumber - 1].ToString ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void EnemyKilled ()
	{
		print ("Killed");
		EnemiesKilled++;

		showNum.text =EnemiesKilled+" / "+EnemiesToKill [MainMenuHandler.levelnumber - 1].ToString ();
		if (EnemiesKilled >= EnemiesToKill [MainMenuHandler.levelnumber - 1]) 
		{
			// The completion panel appears 5 seconds after the final kill.
			Invoke ("GameCompleted", 5);

		} else 
		{
			// Moves to the next entry of the level's enemy array.
			EnemyNumber++;

			LevelObjects [MainMenuHandler.levelnumber - 1].GetComponent<LevelManagerNew> ().EnemiesArray [EnemyNumber].SetActive (true);
		}

	}


	public void GameCompleted()
	{
		if (MainMenuHandler.levelnumber != 10)
		{
			// GetInt gives 0 for an unset key, and progress only rises: finishing level 2 with 3
			// stored leaves 3.
			if (PlayerPrefs.GetInt ("LevelsCompleted") < MainMenuHandler.levelnumber) 
			{
				PlayerPrefs.SetInt ("LevelsCompleted", MainMenuHandler.levelnumber);
				
			}
			CompletedPanel.SetActive (true);
		}
		else{
			CompletedPanel.SetActive (true);

		}

		// Prefers an incentivized ad, then a video, then an interstitial.
		if (Heyzap.HZIncentivizedAd.IsAvailable ()) {
			Heyzap.HZIncentivizedAd.Show ();
		} else if (Heyzap.HZVideoAd.IsAvailable ()) {
			Heyzap.HZVideoAd.Show ();
		} else {
			Heyzap.HZInterstitialAd.Show ();
		}

	}

	public void GameFailedFunction()
	{
		FailedPanel.SetActive (true);

		// Uses the same ad fallback order as GameCompleted.
		if (Heyzap.HZIncentivizedAd.IsAvailable ()) {
			Heyzap.HZIncentivizedAd.Show ();
		} else if (Heyzap.HZVideoAd.IsAvailable ()) {
			Heyzap.HZVideoAd.Show ();
		} else {
			Heyzap.HZInterstitialAd.Show ();
		}
	}
}
