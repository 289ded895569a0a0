// A short console host that does the engine host's part: it loads the game's scenes, runs the
// frames and passes a player's commands to the game's own scripts.
using System;
using System.Globalization;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs the game from the console. Main loads the menu scene and then reads one command per
    /// line. Command dispatches each line to PlayerLoop frames, button clicks, pointer events, key
    /// input, object moves or a state report. After each command, PrintLog empties the game's log
    /// and stops the loop once the game has quit.
    /// </summary>
    public static class Host
    {
        const string Help = "commands: frames N | click NAME | touch NAME down | touch NAME up | key Escape | move NAME x y z | show";

        static void Main()
        {
            GameScenes.Register();
            // The log is printed right after the load, so anything logged while the scene was
            // built shows up before the first command.
            SceneManager.LoadScene(Scenes.MainMenu);
            PrintLog();
            Console.WriteLine(Help);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // When commands come from a file or pipe, they are echoed so the output reads as a
                // transcript.
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                if (!Command(line.Trim()))
                    Console.WriteLine(Help);
                // Ends at the first command after which the game logs Application.Quit, or when
                // input runs out.
                if (PrintLog())
                    return;
            }
        }

        /// <summary>Runs one command line; false when it is not known.</summary>
        public static bool Command(string line)
        {
            // Runs of spaces count as one separator. A blank line is accepted and does nothing, so
            // no help text is printed for it.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            // Keeps inner spaces, so names such as "Btn_Level (3)" survive: "click Btn_Level (3)"
            // gives rest = "Btn_Level (3)".
            string rest = line.Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "frames":
                    // Needs exactly one integer after the command word.
                    if (words.Length != 2 || !int.TryParse(words[1], out int frames))
                        return false;
                    PlayerLoop.Run(frames);
                    return true;
                case "click":
                    return Click(rest);
                case "touch":
                    if (words.Length < 3 || (words[^1] != "down" && words[^1] != "up"))
                        return false;
                    // Cuts the trailing down or up off rest. For example, "touch Btn_Race down"
                    // gives rest "Btn_Race down", and removing 4 characters and trimming leaves
                    // "Btn_Race".
                    return Touch(rest.Substring(0, rest.Length - words[^1].Length).Trim(), words[^1] == "down");
                case "key":
                    if (rest != "Escape")
                        return false;
                    Input.ReleaseKey(KeyCode.Escape);
                    // One frame runs at once, so what the game does with the key is logged before
                    // Main prints the log.
                    PlayerLoop.Run(1);
                    return true;
                case "move":
                    float[] xyz = new float[3];
                    // The last three words are parsed with the invariant culture into xyz by
                    // position, and All stops at the first failure. At least five words are
                    // needed, so the name is never empty: "move Btn A 1 2 3" gives the name "Btn
                    // A" and (1, 2, 3).
                    if (words.Length < 5 || !words.Skip(words.Length - 3).Select((w, i) => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out xyz[i])).All(ok => ok))
                        return false;
                    GameObject go = Find(string.Join(" ", words.Skip(1).Take(words.Length - 4)));
                    if (go)
                        go.transform.position = new Vector3(xyz[0], xyz[1], xyz[2]);
                    else
                        Console.WriteLine("no such object");
                    return true;
                case "show":
                    Show();
                    return true;
            }
            return false;
        }

        /// <summary>The object of that name, a shown one first.</summary>
        public static GameObject Find(string name)
        {
            // Exact name match. OrderBy on a bool puts false, meaning active, first and keeps list
            // order among equals. Returns null when nothing matches.
            return PlayerLoop.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        }

        /// <summary>Presses the button as its onClick does.</summary>
        public static bool Click(string name)
        {
            GameObject go = Find(name);
            // A missing object or one without a Button is reported but still counts as a known
            // command, so no help is printed.
            if (!go || !go.GetComponent<Button>())
            {
                Console.WriteLine("no button " + name);
                return true;
            }
            // Goes through UiManager's handler with the Button, not through the Button's own
            // events.
            UiManager.Instance.FncBtnPress(go.GetComponent<Button>());
            return true;
        }

        /// <summary>Down: pointer enter and down. Up: pointer up, click and exit.</summary>
        public static bool Touch(string name, bool down)
        {
            GameObject go = Find(name);
            if (!go)
            {
                Console.WriteLine("no object " + name);
                return true;
            }
            // Each component gets all of its events before the next component does. clickCount
            // starts at 1, so a 0 afterwards means a handler reset it.
            PointerEventData data = new PointerEventData { clickCount = 1 };
            foreach (Component c in go.GetComponents<Component>())
            {
                if (down)
                {
                    (c as IPointerEnterHandler)?.OnPointerEnter(data);
                    (c as IPointerDownHandler)?.OnPointerDown(data);
                }
                else
                {
                    (c as IPointerUpHandler)?.OnPointerUp(data);
                    (c as IPointerClickHandler)?.OnPointerClick(data);
                    (c as IPointerExitHandler)?.OnPointerExit(data);
                }
            }
            if (data.clickCount == 0)
                Console.WriteLine("double tap on " + name);
            return true;
        }

        /// <summary>Prints what was logged since the last call; true once the game has quit.</summary>
        static bool PrintLog()
        {
            // The lines are copied and then cleared, so each is printed once, even if printing
            // logs more.
            string[] lines = UnityEngine.Debug.Lines.ToArray();
            UnityEngine.Debug.Lines.Clear();
            foreach (string l in lines)
                Console.WriteLine("log: " + l);
            // Matches only a line that is exactly "Application.Quit".
            return lines.Contains("Application.Quit");
        }

        static void Show()
        {
            Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + (UiManager.Instance && UiManager.Instance.IsGamePaused ? ", game paused" : ", game running") + ", timeScale " + Time.timeScale);
            // Lists nested panels too, such as Pnl_Content, because it filters on the name prefix
            // and on activeInHierarchy.
            Console.WriteLine("panels: " + string.Join(", ", PlayerLoop.Objects.Where(g => g.name.StartsWith("Pnl_") && g.activeInHierarchy).Select(g => g.name)));
            foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                Console.WriteLine("text " + t.name + ": \"" + t.text + "\"");
            Image fader = Find("Pnl_SceneFader")?.GetComponent<Image>();
            if (fader)
                Console.WriteLine("fader: " + (fader.enabled ? "alpha " + fader.color.a.ToString("0.00") : "off"));
            AudioSource music = GameObject.FindGameObjectWithTag(Tags.GameAudio)?.GetComponent<AudioSource>();
            if (music)
                Console.WriteLine("music: volume " + music.volume + (music.isPaused ? ", paused" : ", playing"));

            GameObject vehicle = GameObject.FindGameObjectWithTag(Tags.VehiclePlayer);
            if (vehicle && ScManager.Instance)
            {
                ScManager sc = ScManager.Instance;
                // Speed is the velocity magnitude in m/s times 3.6: 5 m/s prints as 18.0 km/h.
                Console.WriteLine("vehicle: at " + vehicle.transform.position + ", heading " + vehicle.transform.rotation.eulerAngles.y.ToString("0") + ", speed " + (vehicle.GetComponent<Rigidbody>().velocity.magnitude * 3.6f).ToString("0.0") + " km/h"
                    + (vehicle.GetComponent<RigidbodyPause>().pause ? ", frozen" : ""));
                Console.WriteLine("fuel: " + sc.CurrentVehicleFuel.ToString("0.0") + " / " + sc.TotalVehicleFuel + ", logs carried: " + sc.CurrentWoodLogs + " / " + sc.TotalWoodLogs + (sc.IsPlayerVehicleParked ? ", parked" : ", not parked"));
                // This runs only when the vehicle and ScManager exist, as in the gameplay scene,
                // which builds DirectionalArrow.
                Transform arrow = Find("DirectionalArrow").transform;
                Console.WriteLine("arrow: at " + arrow.position + ", heading " + arrow.rotation.eulerAngles.y.ToString("0") + (arrow.GetChild(0).gameObject.activeSelf ? "" : ", hidden"));
            }
            SimpleCarAiPointFollow car = Find("TrafficCar")?.GetComponent<SimpleCarAiPointFollow>();
            if (car)
                Console.WriteLine("traffic car: " + (car.gameObject.activeInHierarchy ? "at " + car.transform.position : "out of play") + ", speed " + car.CurSpeed.ToString("0.00")
                    + (car.IsBraking ? ", braking" : "") + (car.IsReversing ? ", reversing" : "") + (car.VehicleType == SimpleCarAiPointFollow.VehicleTypes.Stationary ? ", standing" : ""));
            VehicleCameraController cam = UnityEngine.Object.FindObjectOfType<VehicleCameraController>();
            if (cam)
                Console.WriteLine("camera: place " + cam.CurrentCameraPos + " at " + cam.transform.position);
            // Prop objects are reported whether or not they are active.
            foreach (GameObject g in PlayerLoop.Objects.Where(g => g.GetComponent<ObjectRotator>() || g.GetComponent<ObjectScaler>() || g.GetComponent<ObjectDestroyer>() || g.GetComponent<GRCamRotate>()))
                Console.WriteLine("prop " + g.name + ": " + (g.activeInHierarchy ? "shown" : "hidden") + ", rotation " + g.transform.rotation.eulerAngles + ", scale " + g.transform.localScale);
            foreach (string g in Gizmos.Drawn)
                Console.WriteLine("gizmo: " + g);
        }
    }
}
