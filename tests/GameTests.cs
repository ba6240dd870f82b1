using System;
using System.IO;
using System.Linq;
using Invector;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter printed = new StringWriter();

    public GameTests()
    {
        // Each test gets a fresh writer, so Count sees only this test's lines.
        Console.SetOut(printed);
        // Static values outlive a test: a paused test leaves timeScale 0, a kick leaves the flag
        // set.
        Time.timeScale = 1;
        PlayerAnimationHandler.kickOccured = false;
    }

    // Starts the game as the program does, with this much saved progress.
    static void Start(int levelsCompleted = 0)
    {
        // The progress file outlives tests and runs, so each test writes what it needs first.
        PlayerPrefs.SetInt("LevelsCompleted", levelsCompleted);
        Host.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines) Host.Step(line);
    }

    // Chooses the hero (0 or 1) and the level, and closes the mission panel.
    static void Level(int hero, int level)
    {
        Play("send MainMenu PlayerSelectionFunction " + hero, "send MainMenu LevelFunction " + level, "send MainManager Okay");
    }

    static void Kill(params string[] enemies)
    {
        foreach (var enemy in enemies)
        {
            // Three kicks take an enemy's 30 health, 10 each.
            for (int i = 0; i < 3; i++) Play("send Player1 Kick", "touch Kick " + enemy);
        }
    }

    /// <summary>
    /// False for hidden and destroyed objects alike, as Find sees only active ones.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Throws NullReferenceException when no active object has the name.
    /// </summary>
    static T Of<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    static float Health(string name) => Of<Slider>(name).value;
    static string State(string name) => Of<Animator>(name).state;
    int Count(string line) => printed.ToString().Split(Environment.NewLine).Count(l => l == line);

    [Fact]
    public void MenuStartUnlocksLevelsThroughTheNextOneAndTheSecondHeroAtFive()
    {
        Start(4);
        Assert.Equal(1, Count("ads started"));
        var menu = Of<MainMenuHandler>("MainMenu");
        // Four levels done opens levels 1 to 5, the next one included; the Lock child shows only
        // on the closed ones.
        Assert.All(menu.LevelButtons.Take(5), b => Assert.True(b.interactable && !b.transform.GetChild(0).gameObject.activeSelf));
        Assert.All(menu.LevelButtons.Skip(5), b => Assert.True(!b.interactable && b.transform.GetChild(0).gameObject.activeSelf));
        Assert.False(menu.pantherPlay.interactable);
        // Start reloads the menu, so it reads the new progress.
        Start(5);
        Assert.True(Of<MainMenuHandler>("MainMenu").pantherPlay.interactable);
        Assert.False(Of<MainMenuHandler>("MainMenu").LockedText.activeSelf);
    }

    [Fact]
    public void MenuButtonsOpenAndCloseThePanelsWithAdsOnTheWayBack()
    {
        Start();
        Play("send MainMenu Play");
        Assert.True(Shown("PlayerSelection"));
        Play("send MainMenu Back", "send MainMenu Play", "send MainMenu selectionback");
        Assert.False(Shown("PlayerSelection"));
        Play("send MainMenu Play", "send MainMenu PlayerSelectionFunction 0", "send MainMenu LevelBack", "send MainMenu GirlTextButton");
        Assert.True(Shown("PlayerSelection") && !Shown("LevelSelection") && Shown("UnlockText"));
        Play("send MainMenu Exit");
        Assert.True(Shown("ExitPanel"));
        Play("send MainMenu No");
        Assert.False(Shown("ExitPanel"));
        Assert.Equal(4, Count("ad HZInterstitialAd"));
        Play("send MainMenu Exit", "send MainMenu Yes");
        Assert.Equal(1, Count("quit"));
    }

    [Fact]
    public void PrevAndNextFlipTheShownHero()
    {
        Start();
        Play("send MainMenu Play", "send MainMenu Next");
        Assert.True(Shown("Character2") && !Shown("Character1"));
        Play("send MainMenu Next");
        Assert.True(Shown("Character1") && !Shown("Character2"));
        Play("send MainMenu Prev");
        Assert.True(Shown("Character2") && !Shown("Character1"));
    }

    [Fact]
    public void ChosenHeroAndLevelAreTheOnesPlayed()
    {
        Start(5);
        Play("send MainMenu Play", "send MainMenu PlayerSelectionFunction 1");
        Assert.True(Shown("LevelSelection") && !Shown("PlayerSelection"));
        Play("send MainMenu LevelFunction 3");
        Assert.Equal(1, Count("scene GamePlay"));
        Assert.True(Shown("Player2") && !Shown("Player1") && Shown("Level3") && !Shown("Level1"));
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStorePages()
    {
        Start();
        Play("send MainMenu RateUs", "send MainMenu MoreGames");
        Assert.Equal(1, Count("open https://play.google.com/store/apps/details?id=" + Application.identifier));
        Assert.Equal(1, Count("open https://play.google.com/store/apps/developer?id=Sample+Studio+Apps"));
    }

    [Fact]
    public void LevelStartsWithTheMissionTheHeroAtItsPointAndTheFirstEnemy()
    {
        Start();
        Play("send MainMenu PlayerSelectionFunction 0", "send MainMenu LevelFunction 2");
        Assert.True(Shown("MissionPanel") && Shown("Level2") && Shown("CowBoy") && !Shown("DeadMan"));
        // The hero stands at level 2's point, (100, 0, 0).
        Assert.Equal(GameObject.Find("PlayerPosition2").transform.position, GameObject.Find("Player1").transform.position);
        Assert.Equal("0/3", Of<Text>("KillCount").text);
        Play("send MainManager Okay");
        Assert.False(Shown("MissionPanel"));
    }

    [Fact]
    public void PauseResumeRestartHomeAndNext()
    {
        Start();
        Level(0, 1);
        Play("send MainManager Pause");
        Assert.True(Time.timeScale == 0 && Shown("PausePanel"));
        Assert.Equal(1, Count("ad HZIncentivizedAd"));
        Play("send MainManager Resume");
        Assert.True(Time.timeScale == 1 && !Shown("PausePanel"));
        Kill("CowBoy");
        // Restart and Home from the pause panel start the next scene unpaused.
        Play("send MainManager Pause", "send MainManager Restart");
        Assert.True(Time.timeScale == 1 && Shown("MissionPanel") && Shown("CowBoy") && Of<Text>("KillCount").text == "0/3");
        Play("send MainManager Pause", "send MainManager Home");
        Assert.True(Time.timeScale == 1 && Shown("MainMenu") && !Shown("LevelSelection"));
        Play("send MainMenu PlayerSelectionFunction 0", "send MainMenu LevelFunction 1", "send MainManager Next");
        Assert.True(Shown("LevelSelection") && !Shown("PlayerSelection"));
        Assert.Equal(4, Count("ad HZIncentivizedAd"));
    }

    [Fact]
    public void EnemiesIdleUntilTheHeroEntersTheActivationTrigger()
    {
        Start();
        Level(0, 1);
        Play("touch Activation CowBoy", "wait 2");
        // An enemy in the trigger wakes nobody; only the Player tag does.
        Assert.True(GameObject.Find("CowBoy").transform.position.z == 20 && State("CowBoy") == "idle");
        Play("touch Activation Player1", "wait 1");
        Assert.True(GameObject.Find("CowBoy").transform.position.z < 20 && State("CowBoy") == "Walk");
    }

    [Fact]
    public void CowBoyWalksUpAndItsHammerHurtsOnlyWhileEnabled()
    {
        Start();
        Level(0, 1);
        Play("touch Activation Player1", "wait 3");
        Assert.Equal("Walk", State("CowBoy"));
        Play("wait 1", "touch Hammer Player1");
        Assert.Equal("Fire", State("CowBoy"));
        // The hammer's collider is still off, so Touch sends no trigger and health stays 10.
        Assert.Equal(10, Health("phealth"));
        Play("send CowBoy EnableHammer", "touch Hammer Player1");
        // One hammer hit takes 2.
        Assert.Equal(8, Health("phealth"));
        Assert.True(State("Player1") == "hit" && Count("sound Hammer") == 1);
        Play("send CowBoy DisableHammer", "touch Hammer Player1");
        Assert.Equal(8, Health("phealth"));
        Kill("CowBoy");
        Assert.Equal("Death", State("CowBoy"));
    }

    [Fact]
    public void DeadMansLaserHurtsWhileOn()
    {
        Start();
        Level(0, 1);
        Kill("CowBoy");
        Play("touch Activation Player1", "wait 4");
        Assert.Equal("Fire", State("DeadMan"));
        Play("send DeadMan StartLaser", "touch Laser Player1");
        // A laser hit takes 0.1; compared to 3 places as health is a float.
        Assert.Equal(9.9, Health("phealth"), 3);
        Assert.Equal(7, GameObject.Find("LaserHit(Clone)").transform.position.y);
        Play("wait 1", "send DeadMan StopLaser");
        Assert.False(Shown("LaserHit(Clone)") || Shown("Laser"));
    }

    [Fact]
    public void LaserGoesOffOnAHitOnDeathAndOnTheHerosDeath()
    {
        Start();
        Level(0, 1);
        Kill("CowBoy");
        Play("touch Activation Player1", "wait 4", "send DeadMan StartLaser", "send Player1 Kick", "touch Kick DeadMan");
        Assert.False(Shown("Laser"));
        Play("send Player1 Kick", "touch Kick DeadMan", "send Player1 Kick");
        // The last kick lands in the frame the laser starts.
        GameObject.Find("DeadMan").SendMessage("StartLaser");
        Host.Touch(GameObject.Find("Kick"), GameObject.Find("DeadMan"));
        // A frame is run by hand, as Step would add one between the laser and the kick.
        Engine.Frame();
        Assert.True(State("DeadMan") == "Death" && !Shown("Laser"));
        Play("send MainManager Restart");
        Kill("CowBoy");
        // A loss of 10 empties the hero's health of 10.
        Play("touch Activation Player1", "wait 4", "send DeadMan StartLaser", "send Player1 ReducePlayerHealth 10");
        Assert.True(State("DeadMan") == "idle" && !Shown("Laser"));
    }

    [Fact]
    public void GirlsFireballHurtsTheHeroAndIsGoneOnAnyCollisionOrAfterASecond()
    {
        Start();
        Level(0, 1);
        Kill("CowBoy", "DeadMan");
        Play("touch Activation Player1", "wait 4");
        Assert.Equal("Fire", State("Girl"));
        Play("send Girl GirlFireStart");
        var z = GameObject.Find("Gola(Clone)").transform.position.z;
        Play("touch Gola(Clone) Player1");
        Assert.True(Shown("FireEffect(Clone)") && Shown("GolaHit(Clone)") && !Shown("Gola(Clone)"));
        Assert.Equal(7, Health("phealth"));
        // "wait 0" runs just Step's one frame, so the new fireball starts before the touch.
        Play("send Girl GirlFireStart", "wait 0", "touch Gola(Clone) Girl");
        Assert.False(Shown("Gola(Clone)"));
        Assert.Equal(7, Health("phealth"));
        Play("send Girl GirlFireStart", "wait 0.5");
        // After half a second the fireball has moved toward lower z, where the hero stands.
        Assert.True(GameObject.Find("Gola(Clone)").transform.position.z < z);
        Play("wait 0.6");
        // 0.5 + 0.6 seconds pass its one-second life.
        Assert.False(Shown("Gola(Clone)"));
    }

    [Fact]
    public void OneKickHurtsTheFirstEnemyItTouches()
    {
        Start();
        Level(0, 1);
        // A loose enemy made after the level loaded, carrying the Invector AI health.
        var bot = new GameObject("Bot") { tag = "Enemy" };
        bot.AddComponent<Animator>();
        bot.AddComponent<CapsuleCollider>();
        var ai = bot.AddComponent<v_AIController>();
        ai.currentHealth = 50;
        // A touch before the kick button does nothing.
        Play("touch Kick CowBoy", "send Player1 Kick");
        Assert.Equal("kick", State("Player1"));
        Play("touch Kick CowBoy", "touch Kick CowBoy", "touch Kick Bot");
        // Only the first touch after the kick counts: 30 less 10, and the Bot is spared.
        Assert.Equal(20, Health("CowBoy"));
        Assert.Equal("hit", State("CowBoy"));
        Assert.True(Count("sound Kick") == 1 && Count("Kicked") == 1);
        Play("send Player1 Kick", "touch Kick Bot");
        // The next kick hurts the Invector enemy the same 10: 50 to 40.
        Assert.Equal(40, ai.currentHealth);
    }

    [Fact]
    public void SecondHerosFireballHurtsEachEnemyItReachesForThreeSeconds()
    {
        Start(5);
        Level(1, 1);
        Play("send Player2 Fire");
        var z = GameObject.Find("Ball(Clone)").transform.position.z;
        Play("touch Ball(Clone) CowBoy", "touch Ball(Clone) CowBoy");
        // Each touch takes 10, 30 to 10, and the ball flies on to higher z.
        Assert.Equal(10, Health("CowBoy"));
        Assert.True(Shown("BallHit(Clone)") && GameObject.Find("Ball(Clone)").transform.position.z > z);
        Play("wait 3");
        Assert.False(Shown("Ball(Clone)"));
    }

    [Fact]
    public void KillsBringTheNextEnemyAndTheGoalCompletesTheLevelFiveSecondsLater()
    {
        Start();
        Level(0, 1);
        Kill("CowBoy");
        Play("wait 0.5");
        Assert.Equal("1 / 3", Of<Text>("KillCount").text);
        Assert.True(Shown("DeadMan") && !Shown("Girl"));
        Kill("DeadMan", "Girl");
        Assert.Equal("3 / 3", Of<Text>("KillCount").text);
        // Pause holds the 5 seconds.
        Play("wait 4.5", "send MainManager Pause", "wait 10", "send MainManager Resume");
        Assert.False(Shown("CompletedPanel"));
        // 4.5 + 1 game seconds pass the 5; the 10 paused seconds add none.
        Play("wait 1");
        Assert.True(Shown("CompletedPanel"));
        // Level 1 done with none saved raises the progress to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsCompleted"));
        // Pause showed the rewarded ad, so the video ad is next.
        Assert.Equal(1, Count("ad HZVideoAd"));
    }

    [Fact]
    public void SavedProgressNeverFallsAndLevelTenSavesNone()
    {
        Start(5);
        Level(0, 2);
        Kill("CowBoy", "DeadMan", "Girl");
        Play("wait 6");
        Assert.True(Shown("CompletedPanel"));
        // Level 2 done with 5 saved leaves 5.
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsCompleted"));
        // A second level in the same run reports its kills to its own GameManager.
        PlayerPrefs.SetInt("LevelsCompleted", 9);
        Play("send MainManager Next", "send MainMenu LevelFunction 10", "send MainManager Okay");
        Kill("CowBoy", "DeadMan", "Girl");
        Play("wait 6");
        Assert.True(Shown("CompletedPanel"));
        // Level 10 done with 9 saved still leaves 9.
        Assert.Equal(9, PlayerPrefs.GetInt("LevelsCompleted"));
    }

    [Fact]
    public void HerosDeathFailsTheLevelAndEnemiesIdle()
    {
        Start();
        Level(0, 1);
        Play("touch Activation Player1", "wait 4", "send CowBoy EnableHammer");
        for (int i = 0; i < 6; i++) Play("touch Hammer Player1");
        Assert.Equal(0, Health("phealth"));
        Assert.True(Of<PlayerHealthHandler>("Player1").playerdead && Shown("FailedPanel"));
        Assert.Equal("idle", State("CowBoy"));
        // The failed level shows one rewarded ad.
        Assert.Equal(1, Count("ad HZIncentivizedAd"));
    }
}
