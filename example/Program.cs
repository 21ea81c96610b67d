// The start: does the engine's part for the Gameplay scene. GameplayScene lays the scene out in
// code as its scene file would; Main runs its frames and plays the selected level as a player would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Each Engine.Step scales this by Time.timeScale. At scale 1, sixty frames make one second, so
/// Main's 180-frame and 30-frame print intervals are 3 s and 0.5 s.
/// </summary>
public static class GameplayScene {

    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// A new object starts active, so SetActive(true) changes nothing here. SetActive(false) keeps
    /// components added later from waking until the object is activated.
    /// </summary>
    public static GameObject Make(string name, bool active = true, GameObject parent = null) {
        GameObject go = new GameObject(name);
        if (parent != null) {
            go.transform.SetParent(parent.transform);
        }
        go.SetActive(active);
        return go;
    }

    // Sets a serialized field, private ones too, as the scene file would.
    public static void Set(object target, string field, object value) {
        // A name that matches no field makes GetField return null, and SetValue then throws.
        // Private fields declared on a base class are not found this way.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Both vehicles carry the Player tag, so a search by that tag returns the first active one in
    /// creation order.
    /// </summary>
    public static GameObject Vehicle(string name) {
        GameObject vehicle = Make(name);
        vehicle.tag = "Player";
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 6f);
        vehicle.AddComponent<RCC_CarControllerV3>();
        return vehicle;
    }

    // Two levels, each with its own vehicle and parking spot; the second one is seen from the top.
    public static GameplayController Build() {
        GameObject mainCamera = Make("MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<RCC_Camera>();
        Make("EventSystem").AddComponent<EventSystem>();

        GameplayController gameplay = Make("GameplayController").AddComponent<GameplayController>();
        gameplay.MainCamera = mainCamera;
        gameplay.SplitCamera = Make("SplitCamera", false);
        gameplay.SplitCamera.AddComponent<Camera>();
        gameplay.SplitCameraBorder = Make("SplitCameraBorder", false);
        gameplay.DistanceSlot = Make("DistanceSlot", false);
        gameplay.TaskText = Make("TaskText").AddComponent<Text>();
        gameplay.DistanceText = Make("DistanceText").AddComponent<Text>();
        gameplay.warningText = Make("warningText", false).AddComponent<Text>();
        Set(gameplay, "objectiveScreen", Make("ObjectiveScreen", false));
        gameplay.Vehicles = new[] { Vehicle("Truck"), Vehicle("Tanker") };
        gameplay.Levels = new LevelsDetails[2];
        for (int i = 0; i < 2; i++) {
            // Levels start inactive, and a child counts as active only while its level is. So
            // nothing in a level wakes, or is seen by GameObject.Find, until the level object is
            // activated.
            GameObject levelObj = Make("Level" + i, false);
            GameObject vehiclePosition = Make("VehiclePosition", true, levelObj);
            // Level i places its vehicle at x = 60·i and its spot 250 + 100·i units ahead: 250
            // units for level 0 and 350 for level 1.
            vehiclePosition.transform.position = new Vector3(60f * i, 0f, 0f);
            GameObject spot = Make("ParkingSpot", true, levelObj);
            spot.transform.position = new Vector3(60f * i, 0f, 250f + 100f * i);
            spot.AddComponent<BoxCollider>().size = new Vector3(6f, 4f, 10f);
            GameObject meter = Make("ParkingMeter", true, levelObj);
            meter.AddComponent<Image>().fillAmount = 0f;
            Set(spot.AddComponent<ParkingController>(), "parkingImage", meter);
            DistanceCalculator distance = levelObj.AddComponent<DistanceCalculator>();
            distance.RccVehicle = gameplay.Vehicles[i];
            distance.ParkingPoint = spot;
            distance.gpController = gameplay;
            gameplay.Levels[i] = new LevelsDetails {
                LevelObj = levelObj,
                VehiclePosition = vehiclePosition.transform,
                ObjectiveText = new[] { "Park the vehicle in the marked spot.", "Mind the workers on the road." },
                levelVehicle = gameplay.Vehicles[i],
                isTopView = i == 1,
                objectsToActivate = new GameObject[0],
                objectsToDeactivate = new GameObject[0]
            };
        }

        Make("GameplayScreensHandler").AddComponent<GameplayScreensHandler>().RandomCardScreen = Make("RandomCardScreen", false);
        Make("PauseScreen");
        Make("GameCompleteScreen");
        Make("GameFailScreen");
        return gameplay;
    }
}

public static class Program {

    public static void Main(string[] args) {
        // The first argument picks the level, 0 if absent; int.Parse throws on text that is not a
        // number.
        PlayerPrefs.SetInt("SelectedLevel", args.Length > 0 ? int.Parse(args[0]) : 0);
        // This must come before Build, because in this host LoadScene destroys every existing
        // object.
        SceneManager.LoadScene("Gameplay");
        GameplayController gameplay = GameplayScene.Build();
        Engine.Step(GameplayScene.FrameTime);

        RCC_Camera view = gameplay.MainCamera.GetComponent<RCC_Camera>();
        Console.WriteLine($"Level {gameplay.selectedLevel}: {gameplay.TaskText.text} (time scale {Time.timeScale})");
        Console.WriteLine($"Camera distance {view.distance}, height {view.height}");
        gameplay.hideObjective();

        // The player drives the level's vehicle to the spot; the physics reports the trigger.
        GameObject vehicle = gameplay.selectedLevelDetail.levelVehicle;
        // This takes the first active object named ParkingSpot, so it finds a level's spot only
        // once that level is active.
        GameObject spot = GameObject.Find("ParkingSpot");
        // At speed 20 and scale 1, each frame moves 20/60 ≈ 0.33 units, which is under the 1-unit
        // stop distance. Level 0's 250 units take about 750 frames.
        for (int frame = 0; Vector3.Distance(vehicle.transform.position, spot.transform.position) > 1f; frame++) {
            Vector3 toSpot = spot.transform.position - vehicle.transform.position;
            vehicle.GetComponent<Rigidbody>().velocity = toSpot / toSpot.magnitude * 20f;
            Engine.Step(GameplayScene.FrameTime);
            if (frame % 180 == 0) {
                Console.WriteLine($"Distance: {gameplay.DistanceText.text}");
            }
        }
        vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        // The host's physics raises no trigger events, so the entry is delivered by hand to every
        // component on the spot, with the vehicle's collider as the argument.
        spot.SendMessage("OnTriggerEnter", vehicle.GetComponent<BoxCollider>());
        Image meter = GameObject.Find("ParkingMeter").GetComponent<Image>();

        // This waits at most 600 frames, 10 s at scale 1, and ends early once a complete or fail
        // screen is active.
        for (int frame = 0; frame < 600 && GameObject.Find("GameCompleteScreen") == null && GameObject.Find("GameFailScreen") == null; frame++) {
            Engine.Step(GameplayScene.FrameTime);
            if (frame % 30 == 0) {
                Console.WriteLine($"Parking meter: {meter.fillAmount:F2}");
            }
        }
        foreach (string screen in new[] { "PauseScreen", "GameCompleteScreen", "GameFailScreen" }) {
            if (GameObject.Find(screen) != null) {
                Console.WriteLine($"Screen shown: {screen}");
            }
        }
        // This prints 1 when the key was never set.
        Console.WriteLine($"UnlockedLevelsCount: {PlayerPrefs.GetInt("UnlockedLevelsCount", 1)}");
    }
}
