/*
 * Checks the orbit and follow cameras on small scenes built with GameplayScene's helpers and
 * stepped one frame at a time, with drags fed through Input.SetMouse. Orbit's single frame lets
 * the camera wake and take the Player-tagged truck, whose DragMouseConfig asks for distance 8.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Utility;
using Xunit;

public class CameraTests : SceneTest {

    static DragMouseOrbit Orbit() {
        GameplayScene.Make("EventSystem").AddComponent<EventSystem>();
        GameplayScene.Vehicle("Truck").AddComponent<DragMouseConfig>().distance = 8f;
        DragMouseOrbit orbit = GameplayScene.Make("OrbitCamera").AddComponent<DragMouseOrbit>();
        // 1 << 8 is 256, so Linecast checks only layer 8; the truck stays on layer 0 and never
        // blocks the camera.
        orbit.Layermask = 1 << 8;
        Engine.Step(GameplayScene.FrameTime);
        return orbit;
    }

    static void Drag(float mouseX, float mouseY, int frames) {
        for (int i = 0; i < frames; i++) {
            // The mouse is set before every frame because Input.EndFrame clears mouse movement
            // after each one.
            Input.SetMouse(true, mouseX, mouseY);
            Engine.Step(GameplayScene.FrameTime);
        }
    }

    static float Yaw(DragMouseOrbit orbit) {
        return orbit.transform.eulerAngles.y;
    }

    [Fact]
    public void TheOrbitTakesThePlayerAndItsDistanceAndADragTurnsItAndCoasts() {
        DragMouseOrbit orbit = Orbit();
        Assert.Equal("Truck", orbit.target.name);
        Assert.Equal(8f, Vector3.Distance(orbit.transform.position, orbit.target.position), 3);

        Drag(5f, 0f, 3);
        float dragged = Yaw(orbit);
        Assert.True(dragged > 0f);
        Input.SetMouse(false, 0f, 0f);
        Engine.Step(GameplayScene.FrameTime);
        float firstCoast = Yaw(orbit) - dragged;
        Run(1f);
        float before = Yaw(orbit);
        Engine.Step(GameplayScene.FrameTime);
        Assert.True(firstCoast > Yaw(orbit) - before && Yaw(orbit) - before > 0f);
    }

    [Fact]
    public void PitchStaysWithinItsLimits() {
        DragMouseOrbit orbit = Orbit();
        Drag(0f, -50f, 30);
        Assert.Equal(80f, orbit.transform.eulerAngles.x, 3);
        Drag(0f, 50f, 60);
        // A pitch of -20 degrees reads as 340, since eulerAngles reports angles from 0 to 360.
        Assert.Equal(340f, orbit.transform.eulerAngles.x, 3);
    }

    [Fact]
    public void AnObstacleBetweenTargetAndCameraPullsTheCameraInUntilItClears() {
        DragMouseOrbit orbit = Orbit();
        GameObject wall = GameplayScene.Make("Wall");
        wall.layer = 8;
        wall.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);
        // The wall spans 4.5 to 5.5 units from the target along -z. The camera, 8 units out on
        // that side, is pulled in to the near face at 4.5.
        wall.transform.position = orbit.target.position - new Vector3(0f, 0f, 5f);
        Engine.Step(GameplayScene.FrameTime);
        Assert.Equal(4.5f, Vector3.Distance(orbit.transform.position, orbit.target.position), 3);
        wall.SetActive(false);
        Engine.Step(GameplayScene.FrameTime);
        Assert.Equal(8f, Vector3.Distance(orbit.transform.position, orbit.target.position), 3);
    }

    [Theory]
    [InlineData(370f, 0f, 360f, 10f)]
    [InlineData(-370f, -360f, 0f, -10f)]
    [InlineData(100f, -20f, 80f, 80f)]
    public void ClampAngleWrapsOneTurnThenClamps(float angle, float min, float max, float expected) {
        Assert.Equal(expected, DragMouseOrbit.ClampAngle(angle, min, max));
    }

    [Fact]
    public void TheFollowCameraKeepsBehindThePlayerAtItsHeightAndLooksAtIt() {
        GameObject player = GameplayScene.Vehicle("Truck");
        player.transform.position = new Vector3(5f, 2f, 5f);
        player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        SmoothFollow follow = GameplayScene.Make("FollowCamera").AddComponent<SmoothFollow>();
        GameplayScene.Set(follow, "rotationDamping", 100f);
        GameplayScene.Set(follow, "heightDamping", 100f);
        Engine.Step(GameplayScene.FrameTime);
        Engine.Step(GameplayScene.FrameTime);

        // A 90-degree yaw turns the player to face +x, so (-5, 7, 5) is 10 units behind it and 5
        // above.
        Assert.Equal(0f, Vector3.Distance(new Vector3(-5f, 7f, 5f), follow.transform.position), 3);
        Vector3 toPlayer = player.transform.position - follow.transform.position;
        Assert.Equal(1f, Vector3.Dot(follow.transform.forward, toPlayer / toPlayer.magnitude), 3);
    }
}
