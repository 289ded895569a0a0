/*
 * Test helpers that drive the game through the host: the static constructor registers the scenes
 * once, Load resets prefs and switches scene, and the rest step frames, send commands and find
 * objects by name. Tests run one at a time because they share the active scene, the prefs and the
 * log.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the host's scenes and acts through the host's commands.</summary>
static class Play
{
    static Play()
    {
        GameScenes.Register();
    }

    /// <summary>Loads a scene with fresh prefs (ControllerType 2 unless given) and runs its first frame.</summary>
    public static void Load(string scene, int controllerType = 2, bool keepPrefs = false)
    {
        if (UiManager.Instance)
            UiManager.Instance.FncStatusAdmobInterstitialAd(false);
        if (!keepPrefs)
        {
            PlayerPrefs.DeleteAll();
            // DeleteAll also drops the controller type, so it is written again before the scene is
            // built.
            PlayerPrefs.SetInt(Prefs.ControllerType, controllerType);
        }
        SceneManager.LoadScene(scene);
        // The log is cleared after the scene is built, so Logged and AnyException only see lines
        // from its first frame on.
        Debug.Lines.Clear();
        Frames(1);
    }

    public static void Frames(int n) { PlayerLoop.Run(n); }
    /// <summary>
    /// The test fails if the host rejects the command.
    /// </summary>
    public static void Run(string commandLine) { Assert.True(Host.Command(commandLine)); }
    public static GameObject Obj(string name) { return Host.Find(name); }
    public static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<Text>(name).text; }
    /// <summary>
    /// An object under a hidden parent counts as not shown.
    /// </summary>
    public static bool Shown(string name) { return Obj(name).activeInHierarchy; }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
    public static bool Logged(string line) { return Debug.Lines.Contains(line); }
    public static bool AnyException { get { return Debug.Lines.Any(l => l.StartsWith("Exception")); } }
    public static GameObject Vehicle { get { return Obj("VehiclePlayer"); } }
    public static ScManager Sc { get { return ScManager.Instance; } }
    public static SimpleCarAiPointFollow Car { get { return Get<SimpleCarAiPointFollow>("TrafficCar"); } }

    public static void Move(string name, Vector3 p) { Obj(name).transform.position = p; }

    /// <summary>Puts the truck onto log n (1-based) and lets the pickup happen; the load cool-down must be over.</summary>
    public static void Collect(int log)
    {
        Vector3 p = Obj("Package_WoodLog (" + log + ")").transform.position;
        // The truck is placed 2 units behind the log on z, at height 0.5. For example, a log at
        // (10, 0, 30) puts the truck at (10, 0.5, 28).
        Move("VehiclePlayer", new Vector3(p.x, 0.5f, p.z - 2));
        Frames(2);
    }

    public static void Escape() { Run("key Escape"); }
}
