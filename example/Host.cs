// The host: plays the engine's part for the game's scripts. Engine scene files are not written:
// it builds the two scenes in code, loads MAINMENU and reads typed commands, one a line, running
// one frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // Printed positions and slider values then use a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        // Stops at end of input or once a script calls Application.Quit.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Step(line);
        }
    }

    public static void Start()
    {
        // Registered once, as tests call Start again; list order gives Application.LoadLevel's
        // indexes: MAINMENU 0, GamePlay 1.
        if (Engine.Scenes.Count == 0)
        {
            Engine.Scenes.Add(("MAINMENU", MainMenu));
            Engine.Scenes.Add(("GamePlay", GamePlay));
        }
        // Loading destroys every object left over, so each Start begins afresh; the frame then
        // runs the menu scripts' Awake and Start.
        SceneManager.LoadScene("MAINMENU");
        Engine.Frame();
    }

    // One command, then one frame, so that new objects start as in the engine's loop.
    public static void Step(string line)
    {
        try
        {
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        catch (FormatException e)
        {
            // A bad number prints the parser's message; the frame below still runs.
            Console.WriteLine(e.Message);
        }
        Engine.Frame();
    }

    static void Command(string[] word)
    {
        switch (word.FirstOrDefault())
        {
            case null:
                break;
            case "send" when word.Length == 3 || word.Length == 4:
                // The number goes as a float and Engine.Call converts it to the method's parameter
                // type, as for "LevelFunction 3"; without one the method gets null.
                Named(word[1])?.SendMessage(word[2], word.Length == 4 ? float.Parse(word[3], CultureInfo.InvariantCulture) : null);
                break;
            case "touch" when word.Length == 3:
                GameObject obj = Named(word[1]), other = Named(word[2]);
                if (obj != null && other != null) Touch(obj, other);
                break;
            case "wait" when word.Length == 2:
                // Counts frame time, not game time: "wait 1" runs about 30 frames even while
                // paused. "wait 0" runs none beyond Step's own.
                for (float t = float.Parse(word[1], CultureInfo.InvariantCulture); t > 0; t -= Engine.FrameSeconds) Engine.Frame();
                break;
            case "show":
                var shown = word.Length > 1 ? new[] { Named(word[1]) } : Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
                foreach (var o in shown.Where(o => o != null)) Show(o);
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", word));
                break;
        }
    }

    static GameObject Named(string name)
    {
        var found = GameObject.Find(name);
        // Only active objects are found; callers skip the command on null.
        if (found == null) Console.WriteLine("no active object " + name);
        return found;
    }

    /// <summary>
    /// What the engine's physics delivers when OTHER meets OBJECT: a trigger where both have an
    /// enabled collider, a particle collision where OTHER has one.
    /// </summary>
    public static void Touch(GameObject obj, GameObject other)
    {
        var collider = other.GetComponent<Collider>();
        // No enabled collider on OTHER, no message at all.
        if (collider == null || !collider.enabled) return;
        var own = obj.GetComponent<Collider>();
        if (own != null && own.enabled) obj.SendMessage("OnTriggerEnter", collider);
        // Sent whether or not OBJECT has a collider.
        obj.SendMessage("OnParticleCollision", other);
    }

    static void Show(GameObject o)
    {
        var p = o.transform.position;
        // Drops trailing zeros: (100, 0, 20), and 1.234 shows as 1.23.
        var line = $"{o.name} ({p.x:0.##}, {p.y:0.##}, {p.z:0.##})";
        if (o.GetComponent<Slider>() is Slider slider) line += " value " + slider.value;
        if (o.GetComponent<Text>() is Text text) line += " text " + text.text;
        if (o.GetComponent<Button>() is Button button) line += button.interactable ? " pressable" : " locked";
        if (o.GetComponent<Animator>() is Animator animator) line += " state " + animator.state;
        Console.WriteLine(line);
    }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        if (parent != null) o.transform.parent = parent.transform;
        return o;
    }

    static Button LockedButton(string name, GameObject parent)
    {
        var button = Make(name, true, parent).AddComponent<Button>();
        button.interactable = false;
        return button;
    }

    public static void MainMenu()
    {
        var menu = Make("MainMenu").AddComponent<MainMenuHandler>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.PlayerSelection = Make("PlayerSelection", false);
        menu.LevelSelection = Make("LevelSelection", false);
        menu.LoadingPanel = Make("LoadingPanel", false);
        menu.exitPanel = Make("ExitPanel", false);
        // Each level button starts locked with its Lock as child 0, which the tests read.
        menu.LevelButtons = Enumerable.Range(1, 10).Select(i =>
        {
            var button = LockedButton("Level" + i, menu.LevelSelection);
            Make("Lock" + i, true, button.gameObject);
            return button;
        }).ToArray();
        menu.pantherPlay = LockedButton("PantherPlay", menu.PlayerSelection);
        menu.LockedText = Make("LockedText", true, menu.PlayerSelection);
        menu.unlocktext = Make("UnlockText", false, menu.PlayerSelection);
        menu.unlocktext.AddComponent<CanvasRenderer>();
        menu.characters = new[] { Make("Character1", true, menu.PlayerSelection), Make("Character2", false, menu.PlayerSelection) };
    }

    // Prefabs are hidden objects that the scripts copy; hit effects are blank placeholders.
    public static void GamePlay()
    {
        var game = Make("GameManager").AddComponent<GameManagerScript>();
        game.CompletedPanel = Make("CompletedPanel", false);
        game.FailedPanel = Make("FailedPanel", false);
        game.showNum = Make("KillCount").AddComponent<Text>();
        // Three kills a level, one for each of its three enemies.
        game.EnemiesToKill = Enumerable.Repeat(3, 10).ToArray();
        game.LevelObjects = new GameObject[10];
        var main = Make("MainManager").AddComponent<MainManger>();
        main.HeroMissionPanels = new[] { Make("MissionPanel", false) };
        main.PausePanel = Make("PausePanel", false);
        main.PlayerPositions = new Transform[10];
        // One health bar of 10 for both heroes.
        var health = Make("phealth").AddComponent<Slider>();
        health.value = 10;
        Make("Activation").AddComponent<ActivationScript>().gameObject.AddComponent<BoxCollider>();
        var ball = Make("Ball", false).AddComponent<LarkiKagolaMovement>();
        ball.hitEffect = Make("BallHit", false);
        main.Players = new[] { Hero("Player1", health, null), Hero("Player2", health, ball.gameObject) };
        var gola = Make("Gola", false).AddComponent<golaMovement>();
        gola.golahitEffect = Make("GolaHit", false);
        gola.gameObject.AddComponent<BoxCollider>();
        GameObject laserHit = Make("LaserHit", false), fireEffect = Make("FireEffect", false);
        for (int i = 0; i < 10; i++)
        {
            main.PlayerPositions[i] = Make("PlayerPosition" + (i + 1)).transform;
            // Points lie 100 apart on x, enemies 20 ahead: level 3 puts the hero at (200, 0, 0)
            // and its enemies at (200, 0, 20).
            main.PlayerPositions[i].position = new Vector3(100 * i, 0, 0);
            var at = new Vector3(100 * i, 0, 20);
            game.LevelObjects[i] = Make("Level" + (i + 1), false);

            var cowBoy = Enemy("CowBoy", game.LevelObjects[i], at);
            var hammer = Make("Hammer", true, cowBoy);
            hammer.AddComponent<CowBoyAttack>();
            hammer.AddComponent<AudioSource>();
            // Off from the start, so the hammer delivers no trigger until enabled.
            hammer.AddComponent<BoxCollider>().enabled = false;
            cowBoy.AddComponent<cowBoyHandler>().hammer = hammer;

            var deadMan = Enemy("DeadMan", game.LevelObjects[i], at);
            var laser = Make("Laser", false, deadMan);
            laser.AddComponent<DeadManParticleCollision>().deadvillinhitEffect = laserHit;
            deadMan.AddComponent<DeadManHandler>().laser = laser;

            var girl = Enemy("Girl", game.LevelObjects[i], at).AddComponent<GirlVillianHandler>();
            girl.gola = gola.gameObject;
            girl.effect = fireEffect;
            girl.golaSpawn = Make("GolaSpawn", true, girl.gameObject).transform;

            game.LevelObjects[i].AddComponent<LevelManagerNew>().EnemiesArray = new[] { cowBoy, deadMan, girl.gameObject };
        }
    }

    static GameObject Hero(string name, Slider health, GameObject gola)
    {
        var hero = Make(name, false);
        hero.tag = "Player";
        hero.AddComponent<Animator>().Play("idle");
        hero.AddComponent<CapsuleCollider>();
        hero.AddComponent<PlayerHealthHandler>().healthItem = health;
        var moves = hero.AddComponent<PlayerAnimationHandler>();
        moves.gola = gola;
        moves.golaSpawn = Make("FireSpawn", true, hero).transform;
        var kick = Make("Kick", true, hero);
        kick.AddComponent<kickScript>();
        kick.AddComponent<AudioSource>();
        kick.AddComponent<BoxCollider>();
        return hero;
    }

    static GameObject Enemy(string name, GameObject level, Vector3 at)
    {
        var enemy = Make(name, false, level);
        enemy.tag = "Enemy";
        enemy.transform.position = at;
        var agent = enemy.AddComponent<NavMeshAgent>();
        agent.speed = 3.5f;
        // Sent toward a point 20 away, the agent would cover 18 at 3.5 a second, about 5.1
        // seconds, and halt 2 short.
        agent.stoppingDistance = 2;
        enemy.AddComponent<Animator>().Play("idle");
        enemy.AddComponent<CapsuleCollider>();
        enemy.AddComponent<Rigidbody>();
        var health = enemy.AddComponent<Slider>();
        health.value = 30;
        enemy.AddComponent<EnemyHealthHandler>().healthItem = health;
        return enemy;
    }
}
