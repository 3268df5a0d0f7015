// The engine's part for the example: builds in code the objects the scripts look up by name,
// saves the menu's choices, runs frames and passes on touches, trigger entries and the button tap.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parses the level and mode, builds one GameScene, then reads the remaining arguments as verbs,
/// each followed by the words it uses, and prints Act's message and a fresh Describe after each
/// one.
/// </summary>
public static class Program
{
    /// <summary>
    /// Arguments: level, mode, then actions (see README.md).
    /// </summary>
    public static void Main(string[] args)
    {
        // Level and mode are both required, so fewer than two arguments only prints the usage.
        if (args.Length < 2)
        {
            System.Console.WriteLine("usage: LEVEL MODE [wait S | checkpoint car|truck | reach car1|car2 | park car1|car2|truck | tap | swipe X0 Y0 X1 Y1] ...");
            return;
        }
        // int.Parse throws a FormatException on anything that is not an integer.
        var scene = new GameScene(int.Parse(args[0]), int.Parse(args[1]));
        System.Console.Write("after the first frame\n" + scene.Describe());
        for (int i = 2; i < args.Length; i++)
        {
            // Words each verb uses: none for tap, four coordinates for swipe, one otherwise. For
            // "wait 2 tap", i=2 takes ["2"], the step below adds 1 to reach 3, and the loop's i++
            // lands on "tap" at 4.
            int count = args[i] == "tap" ? 0 : args[i] == "swipe" ? 4 : 1;
            var words = args.Skip(i + 1).Take(count).ToArray();
            System.Console.WriteLine(scene.Act(args[i], words));
            System.Console.Write($"after {args[i]} {string.Join(" ", words)}\n" + scene.Describe());
            i += count;
        }
    }
}

/// <summary>
/// The game's scene, built as the scripts find it by name, and driven frame by frame.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Seconds of game time per frame; "wait" turns seconds into frames with it, so 2.9 s is 145
    /// frames.
    /// </summary>
    public const float Step = 0.02f;
    public readonly GameObject camera, car1, car2, truck, trailer, trigger1;
    public readonly MainGameLogic logic;
    readonly SwitchCar switchCar;
    /// <summary>
    /// How many Engine.log entries Describe has already returned, so each call lists only messages
    /// logged since the previous one.
    /// </summary>
    int logShown;

    public GameScene(int level, int mode)
    {
        // Engine keeps its scene in static lists, so this comes first; otherwise objects of an
        // earlier GameScene would stay among the roots and GameObject.Find could return them.
        // Reset does not clear PlayerPrefs, so both keys are set anew before the first frame.
        Engine.Reset();
        PlayerPrefs.SetInt("levelSelected", level);
        PlayerPrefs.SetInt("modeSelected", mode);
        Screen.width = 1080;
        camera = new GameObject("Main Camera");
        camera.AddComponent<RCCCarCamera>();
        var touch = camera.AddComponent<touchControl>();
        touch.mainCamera = camera;
        touch.minSwipeDistX = 30;
        touch.minSwipeDistY = 30;
        logic = new GameObject("ScriptManager").AddComponent<MainGameLogic>();
        // Level_n sits at x = n*1000 and starts hidden; checkpoint positions are local, so
        // Level_4's CarCheckpoint2 at (200, 0, 50) lies at (4200, 0, 50) in the world.
        logic.levelsContainer = new GameObject("Levels");
        for (int n = 1; n <= 15; n++)
        {
            var levelObject = Child(logic.levelsContainer, "Level_" + n, n * 1000, 0);
            levelObject.SetActive(false);
            Child(levelObject, "Car1SpawnPoint", 0, 10);
            Child(levelObject, "Car2SpawnPoint", 10, 10);
            Child(levelObject, "TruckSpawnPoint", 0, -20);
            foreach (var group in new[] { "Car", "Truck" })
            {
                var checkpoints = Child(levelObject, group + "Checkpoints", 0, 0);
                for (int c = 1; c <= 2; c++)
                {
                    // Created in order 1 then 2: the "checkpoint" action destroys GetChild(0), so
                    // checkpoint 1 goes first.
                    Child(checkpoints, group + "Checkpoint" + c, c * 100, 50).SetActive(false);
                }
            }
        }
        // The scene and the logic hold the same objects, so Describe and the tests see whatever
        // the scripts change on them.
        logic.car1 = car1 = Vehicle("Model_Cars_Lingo", true);
        logic.car2 = car2 = Vehicle("Model_Cars_Passied", true);
        logic.truck = truck = Vehicle("Model_Trucks_Doser", false);
        // The trailer is the truck's child, so moving the truck moves it; Trigger1 under it counts
        // as shown only while both truck and trailer are.
        trailer = Child(truck, "Trailer (1)", 0, -12);
        trailer.AddComponent<Rigidbody>();
        // The coupling starts off; the truck-level tests expect it enabled after the start.
        trailer.AddComponent<RCCTruckTrailer>().enabled = false;
        Child(trailer, "Ramp", 0, -8);
        trigger1 = Child(trailer, "Trigger1", 0, 0);
        // The SwitchCar behaviour lives on Trigger1, so a "park" SendMessage reaches it and "tap"
        // calls its SwitchCarPressed.
        switchCar = trigger1.AddComponent<SwitchCar>();
        // The canvas is a shown root, so GameObject.Find("RCCCanvas") always finds it, while its
        // SwitchToCar child starts hidden and goes to the logic as an Image.
        var switchToCar = Child(new GameObject("RCCCanvas"), "SwitchToCar", 0, 0);
        switchToCar.SetActive(false);
        logic.switchCar = switchToCar.AddComponent<Image>();
        logic.mainCamera = camera;
        // Runs Start on each active, enabled behaviour; those on hidden cars or with disabled
        // controllers start only in the first frame after they become active and enabled.
        Engine.Frame(Step);
    }

    /// <summary>
    /// The parent is set before localPosition: the parent setter keeps the world position, so
    /// setting the offset first would leave it measured from the world origin instead of from the
    /// parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x, float z)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, 0, z);
        return child;
    }

    /// <summary>
    /// Looks only at direct children, hidden ones included, and returns the first with that name,
    /// or null.
    /// </summary>
    public static Transform ChildNamed(GameObject parent, string name) => parent.transform.Cast<Transform>().FirstOrDefault(t => t.name == name);

    /// <summary>
    /// A car starts hidden. The collider sits two levels below the root, as SwitchCar reads it.
    /// </summary>
    static GameObject Vehicle(string name, bool isCar)
    {
        // Cars start hidden and the truck shown; every controller starts disabled and every arrow
        // hidden, and only cars get a SphereTrigger.
        var vehicle = new GameObject(name);
        vehicle.SetActive(!isCar);
        vehicle.AddComponent<RCCCarControllerV2>().enabled = false;
        vehicle.AddComponent<Rigidbody>();
        var arrow = Child(vehicle, "Arrow", 0, 0);
        arrow.AddComponent<LookAtTargetController>();
        arrow.SetActive(false);
        Child(vehicle, "Anchor", 0, 0);
        // From the truck's collider, parent.parent is the Model_Trucks_Doser root, the name
        // SphereTrigger compares.
        Child(Child(vehicle, "Body", 0, 0), "Collider", 0, 0).AddComponent<Collider>();
        if (isCar)
        {
            Child(vehicle, "SphereTrigger", 0, 0).AddComponent<SphereTrigger>();
        }
        return vehicle;
    }

    /// <summary>
    /// Any name other than car1 or car2 gives the truck.
    /// </summary>
    public GameObject Named(string which) => which == "car1" ? car1 : which == "car2" ? car2 : truck;

    /// <summary>
    /// Carries out one action, then runs its frames; returns what it has to say.
    /// </summary>
    public string Act(string verb, params string[] words)
    {
        // Invariant culture, so "2.9" parses the same under any system locale.
        float[] numbers() => words.Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (verb)
        {
            case "wait":
                // Frames = seconds / Step rounded, so 0.2 runs 10 frames and 0 runs none.
                for (int frame = (int)System.Math.Round(numbers()[0] / Step); frame > 0; frame--)
                {
                    Engine.Frame(Step);
                }
                return "";
            case "checkpoint":
                var group = ChildNamed(logic.currentLevelGameObject, words[0] == "car" ? "CarCheckpoints" : "TruckCheckpoints");
                // Each group holds two checkpoints, so the third call for a group ends here
                // without running a frame.
                if (group.childCount == 0)
                {
                    return "no checkpoint left";
                }
                // The checkpoint is gone at the end of this frame; the arrows turn in the next.
                UnityEngine.Object.Destroy(group.GetChild(0).gameObject);
                Engine.Frame(Step);
                break;
            case "reach":
                // The truck drives into the car's SphereTrigger; this fails while the car is
                // hidden, since its trigger is then not shown.
                return Enter(ChildNamed(Named(words[0]), "SphereTrigger").gameObject, truck);
            case "park":
                // The named vehicle drives into Trigger1 on the trailer.
                return Enter(trigger1, Named(words[0]));
            case "tap":
                // GameObject.Find sees only objects active in the hierarchy, so a hidden or
                // destroyed button cannot be tapped.
                if (GameObject.Find("SwitchToCar") == null)
                {
                    return "SwitchToCar is not shown";
                }
                switchCar.SwitchCarPressed();
                break;
            case "swipe":
                var n = numbers();
                // A Began frame at the start point, then floor(distance / 10) Moved frames evenly
                // spaced, the last on the end point: 540,500 to 540,900 is 400 pixels, so 40 moves
                // 10 pixels apart. Under 10 pixels only the Began frame runs, and swipe returns
                // with no extra frame.
                Engine.Frame(Step, Touch(n[0], n[1], TouchPhase.Began));
                int moves = (int)(new Vector3(n[2] - n[0], n[3] - n[1], 0).magnitude / 10);
                for (int m = 1; m <= moves; m++)
                {
                    Engine.Frame(Step, Touch(n[0] + (n[2] - n[0]) * m / moves, n[1] + (n[3] - n[1]) * m / moves, TouchPhase.Moved));
                }
                return "";
            default:
                return "unknown action " + verb;
        }
        // Verbs that break here get a second frame, so scripts react in Update to what the first
        // frame changed; for "checkpoint" the destroy lands at the end of the first frame.
        Engine.Frame(Step);
        return "";
    }

    static Touch Touch(float x, float y, TouchPhase phase) => new Touch { position = new Vector2(x, y), phase = phase };

    /// <summary>
    /// The vehicle's collider enters the trigger, as the physics engine reports it: only while both
    /// are shown.
    /// </summary>
    string Enter(GameObject trigger, GameObject vehicle)
    {
        // GetComponentInChildren skips inactive objects, so a hidden vehicle gives null;
        // Body/Collider comes before the trailer's subtree, so the vehicle's own collider is found
        // first.
        var collider = vehicle.GetComponentInChildren<Collider>();
        if (!trigger.activeInHierarchy || collider == null)
        {
            return $"{vehicle.name} can't reach {trigger.name}: not shown";
        }
        // Delivered to every MonoBehaviour on the trigger object before the frame runs; an
        // exception there is logged, not thrown.
        trigger.SendMessage("OnTriggerEnter", collider);
        Engine.Frame(Step);
        return "";
    }

    /// <summary>
    /// What the scene shows now, and the messages logged since the last call.
    /// </summary>
    public string Describe()
    {
        var lines = new List<string>();
        foreach (var vehicle in new[] { car1, car2, truck })
        {
            // A script can destroy the controller or the rigidbody; either then reads as
            // "destroyed" rather than failing.
            var controller = vehicle.GetComponent<RCCCarControllerV2>();
            var body = vehicle.GetComponent<Rigidbody>();
            var arrow = ChildNamed(vehicle, "Arrow");
            lines.Add($"{vehicle.name}: {Shown(vehicle)} at {vehicle.transform.position}, parent {Path(vehicle.transform.parent)}, " +
                (controller == null ? "controller destroyed" : $"controller {(controller.enabled ? "enabled" : "disabled")}, engine {(controller.engineRunning ? "on" : "off")}") +
                $", rigidbody {Kinematic(body)}, arrow {Shown(arrow.gameObject)} -> {Path(arrow.GetComponent<LookAtTargetController>().Target)}");
        }
        lines.Add($"{trailer.name}: {Shown(trailer)}, RCCTruckTrailer {(trailer.GetComponent<RCCTruckTrailer>().enabled ? "enabled" : "disabled")}, " +
            $"rigidbody {Kinematic(trailer.GetComponent<Rigidbody>())}, Ramp {Shown(ChildNamed(trailer, "Ramp").gameObject)}");
        var carCamera = camera.GetComponent<RCCCarCamera>();
        lines.Add($"camera: follows {Path(carCamera.playerCar)} at {carCamera.distance}/{carCamera.height}, RCCCarCamera {(carCamera.enabled ? "enabled" : "disabled")}, " +
            $"parent {Path(camera.transform.parent)}, angles {camera.transform.localEulerAngles}");
        var button = ChildNamed(GameObject.Find("RCCCanvas"), "SwitchToCar");
        lines.Add("SwitchToCar: " + (button == null ? "destroyed" : Shown(button.gameObject)));
        // Stays -1 until some script calls Application.LoadLevel.
        if (Application.loadedLevel >= 0)
        {
            lines.Add("scene loaded: " + Application.loadedLevel);
        }
        lines.AddRange(Engine.log.Skip(logShown).Select(message => "log: " + message));
        logShown = Engine.log.Count;
        return string.Join("\n", lines.Select(line => "  " + line)) + "\n";
    }

    static string Shown(GameObject gameObject) => gameObject.activeInHierarchy ? "shown" : "hidden";
    static string Kinematic(Rigidbody body) => body == null ? "destroyed" : body.isKinematic ? "kinematic" : "dynamic";
    /// <summary>
    /// Joins names from the root down, so Trigger1's path reads Model_Trucks_Doser/Trailer
    /// (1)/Trigger1.
    /// </summary>
    static string Path(Transform t) => t == null ? "none" : t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
