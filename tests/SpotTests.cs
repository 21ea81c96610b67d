/*
 * Exercises the trigger and collision scripts that end a level: the parking spot meter, the
 * missile launch sequence, the distance readout, game-over triggers, terrain crashes and the
 * barrier gate. Triggers are sent with SendMessage, using colliders from Tagged or the level
 * vehicle's BoxCollider. Pairs of Run calls bracket when each timed step fires. Most tests start a
 * level and close its objective first so that time runs at full speed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpotTests : SceneTest {

    [Fact]
    public void ThePlayerInTheSpotFillsTheMeterAndCompletesTheLevel() {
        GameplayController gameplay = StartLevel(0);
        gameplay.hideObjective();
        GameObject spot = GameObject.Find("ParkingSpot");
        Collider vehicle = gameplay.Vehicles[0].GetComponent<BoxCollider>();

        // A Worker-tagged collider must not start the meter; the vehicle's collider, sent next,
        // does.
        spot.SendMessage("OnTriggerEnter", Tagged("Worker"));
        Run(0.5f);
        Assert.False(Shown("ParkingMeter"));
        spot.SendMessage("OnTriggerEnter", vehicle);
        Run(0.5f);
        Image meter = GameObject.Find("ParkingMeter").GetComponent<Image>();
        // Half a second inside fills 0.3; leaving hides the meter but keeps that fill, so the next
        // entry resumes from it.
        Assert.Equal(0.3f, meter.fillAmount, 3);
        spot.SendMessage("OnTriggerExit", vehicle);
        Run(0.5f);
        Assert.False(meter.gameObject.activeSelf);
        Assert.Equal(0.3f, meter.fillAmount, 3);

        spot.SendMessage("OnTriggerEnter", vehicle);
        // Resuming from 0.3, the spot is expected to switch off between 2.4 and 2.6 seconds after
        // re-entry, followed by the complete screen.
        Run(1f + 1.4f);
        Assert.True(spot.activeSelf);
        Run(0.2f);
        Assert.False(spot.activeSelf);
        Assert.True(Shown("GameCompleteScreen"));
    }

    [Fact]
    public void AFilledLaunchSpotCountsDownIgnitesLiftsOffAndCompletes() {
        GameplayController gameplay = StartLevel(0);
        gameplay.hideObjective();
        // Marker is made as a child of the launch spot so that hiding it at lift-off can be
        // checked.
        GameObject launch = GameplayScene.Make("LaunchSpot"), marker = GameplayScene.Make("Marker", true, launch);
        launch.AddComponent<BoxCollider>();
        launch.AddComponent<MeshRenderer>();
        MissileAnimation missile = launch.AddComponent<MissileAnimation>();
        // Each named field gets its own fresh object, set by name through GameplayScene.Set.
        foreach (string field in new[] { "parkingImage", "SpaceShuttle", "LaunchMissile_Sound", "Ignition", "Cam", "BlackOut", "RccCam", "map" }) {
            GameplayScene.Set(missile, field, GameplayScene.Make(field));
        }
        missile.parkingImage.AddComponent<Image>().fillAmount = 0f;
        // The shuttle gets a Rigidbody, and its height is what shows lift-off.
        Transform shuttle = missile.SpaceShuttle.AddComponent<Rigidbody>().transform;
        missile.Rcc_Vehicle = gameplay.Vehicles[0];
        Engine.Step(GameplayScene.FrameTime);

        launch.SendMessage("OnTriggerEnter", gameplay.Vehicles[0].GetComponent<BoxCollider>());
        // Timeline from entry: the swap to the shuttle falls between 2.9 and 3.1 seconds, ignition
        // between 13.4 and 13.6, lift-off between 20.9 and 21.1, and the complete screen between
        // 28.4 and 28.6.
        Run(1.5f + 1.4f);
        Assert.True(missile.Rcc_Vehicle.activeSelf && !missile.SpaceShuttle.activeSelf);
        Run(0.2f);
        Assert.False(missile.Rcc_Vehicle.activeSelf || marker.activeSelf || launch.GetComponent<BoxCollider>().enabled);
        Assert.True(missile.Cam.activeSelf && missile.SpaceShuttle.activeSelf && !missile.RccCam.activeSelf);
        Run(10.3f);
        Assert.False(missile.Ignition.activeSelf);
        Run(0.2f);
        Assert.True(missile.Ignition.activeSelf);
        Run(7.3f);
        Assert.Equal(0f, shuttle.position.y);
        Run(0.2f);
        Assert.True(shuttle.position.y > 0f);
        Run(7.3f);
        Assert.False(Shown("GameCompleteScreen"));
        Run(0.2f);
        Assert.True(Shown("GameCompleteScreen"));
    }

    [Fact]
    public void TheDistanceReadoutShowsKilometres() {
        GameplayController gameplay = StartLevel(0);
        // The vehicle is put 350 units behind the spot along z, which the readout is expected to
        // show as 3 km.
        gameplay.Vehicles[0].transform.position = GameObject.Find("ParkingSpot").transform.position - new Vector3(0f, 0f, 350f);
        Engine.Step(GameplayScene.FrameTime);
        Assert.True(gameplay.DistanceSlot.activeSelf);
        Assert.Equal("3 km", gameplay.DistanceText.text);
    }

    [Theory]
    [InlineData("Worker", "You hit the worker. Game Over")]
    [InlineData("PoliceCar", "You hit the Car. Game Over")]
    public void HittingAWorkerOrAPoliceCarFailsTheLevelTwoSecondsLater(string tag, string warning) {
        GameplayController gameplay = StartLevel(0);
        gameplay.hideObjective();
        // GameOver is given the controller's warning label so its message can be checked there.
        GameplayScene.Set(gameplay.Vehicles[0].AddComponent<GameOver>(), "warningText", gameplay.warningText);
        Engine.Step(GameplayScene.FrameTime);

        // The message shows at once. The fail screen waits about two seconds, appearing between
        // 1.9 and 2.1, and the warning is hidden by then.
        gameplay.Vehicles[0].SendMessage("OnTriggerEnter", Tagged(tag));
        Assert.True(gameplay.warningText.gameObject.activeSelf);
        Assert.Equal(warning, gameplay.warningText.text);
        Run(1.9f);
        Assert.False(Shown("GameFailScreen"));
        Run(0.2f);
        Assert.True(Shown("GameFailScreen"));
        Assert.False(gameplay.warningText.gameObject.activeSelf);
    }

    [Fact]
    public void CrashingIntoTheTerrainFailsTheLevel() {
        GameplayController gameplay = StartLevel(0);
        gameplay.hideObjective();
        GameObject vehicle = gameplay.Vehicles[0];
        vehicle.AddComponent<CollisionCheck>();
        Engine.Step(GameplayScene.FrameTime);

        // A collision with an object made as Rock is ignored; one made as Terrain fails the level
        // immediately, with time slowed to 0.01.
        vehicle.SendMessage("OnCollisionEnter", new Collision(GameplayScene.Make("Rock")));
        Assert.False(Shown("GameFailScreen"));
        vehicle.SendMessage("OnCollisionEnter", new Collision(GameplayScene.Make("Terrain")));
        Assert.True(Shown("GameFailScreen"));
        Assert.Equal(0.01f, Time.timeScale);
    }

    [Fact]
    public void OnlyThePlayerRaisesTheBarrier() {
        Animator barrier = GameplayScene.Make("Barrier").AddComponent<Animator>();
        GameObject gate = GameplayScene.Make("Gate");
        GameplayScene.Set(gate.AddComponent<BarrierController>(), "Barrier", barrier.gameObject);
        Engine.Step(GameplayScene.FrameTime);

        // A Worker tag leaves the Up parameter false; a Player tag sets it.
        gate.SendMessage("OnTriggerEnter", Tagged("Worker"));
        Assert.False(barrier.GetBool("Up"));
        gate.SendMessage("OnTriggerEnter", Tagged("Player"));
        Assert.True(barrier.GetBool("Up"));
    }
}
