using System;
using System.IO;
using System.Linq;
using Data;
using Lean.Touch;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's "Game" scene with its own PlayerPrefs file and settings, and reads
/// the log that the game writes.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string _prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    private readonly TextWriter _console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", _prefs);
        foreach (var setting in new[] { "PLAYER_COHORT", "GDPR_APPLIES", "AD_FILL" })
        {
            Environment.SetEnvironmentVariable(setting, null);
        }
        VoodooSauce.Paid = false;
        Time.timeScale = 1;
        Console.SetOut(Log);
        GameScene.Register();
        Load();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        File.Delete(_prefs);
    }

    protected static PlayerData Data => PlayerProgress.Instance.GetPlayerData();

    /// <summary>Loads the scene again, as a restart does, and waits out its start-up cooldown.</summary>
    protected static void Load()
    {
        SceneManager.LoadScene("Game");
        EngineLoop.Frame();
        EngineLoop.Run(0.6f);
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static bool Active(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static void Tap()
    {
        LeanTouch.SimulateFingerDown(false);
        EngineLoop.Frame();
    }

    /// <summary>Presses the button as a player can: only an active, interactable one.</summary>
    protected static void Click(string name)
    {
        var button = GameObject.Find(name).GetComponent<Button>();
        Assert.True(button.interactable, name + " is not interactable");
        button.onClick.Invoke();
        EngineLoop.Frame();
    }

    /// <summary>Fires the cannon at that angle.</summary>
    protected static void Shoot(float angle)
    {
        Find<LauncherDirectionManager>().transform.localRotation = Quaternion.Euler(0, 0, angle);
        LeanTouch.SimulateFingerDown(false);
    }

    protected static Rigidbody2D Ball => Find<PlayerManager>().GetComponent<Rigidbody2D>();

    /// <summary>
    /// Moves the flying ball on along the planet until the target is right under it, then drops
    /// it onto the target at that speed.
    /// </summary>
    protected static void DropBallOn(string target, float speed)
    {
        var planet = Find<PlanetManager>().transform;
        var radius = planet.GetComponentInChildren<MapGenerator>().PlanetRadius;
        var offset = GameObject.Find(target).transform.position - planet.position;
        var travel = (Mathf.PI / 2 - Mathf.Atan2(offset.y, offset.x)) * radius;
        Ball.transform.position = new Vector3(Ball.position.x + travel, planet.position.y + offset.magnitude + 2, 0);
        Ball.velocity = new Vector2(0, -speed);
        EngineLoop.Run(0.3f);
    }

    protected static void PlayUntilOver()
    {
        for (var i = 0; i < 60 && Find<GameManager>().GetCurrentState() != GameManager.GameState.Finished; i++)
        {
            EngineLoop.Run(1);
        }
        EngineLoop.Run(1);
    }

    protected string[] LogLines(string start) => Log.ToString().Split('\n').Where(l => l.StartsWith(start)).ToArray();
}
