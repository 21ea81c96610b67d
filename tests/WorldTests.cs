/*
 * Checks the world scripts that react to the player vehicle or run on their own: conveyor belts,
 * the police car, a worker's navigation, the help panel, mode selection and a looping belt.
 * Components are added to bare objects from GameplayScene.Make, and their fields are set by name
 * with GameplayScene.Set. Frames are then stepped with Run or Engine.Step before the tests check
 * animator parameters, enabled flags and positions. Vehicles come from GameplayScene.Vehicle and
 * move by setting their Rigidbody velocity.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : SceneTest {

    // The belts find the vehicle though it appears after their first look.
    [Theory]
    [InlineData(0.05f, false, 0.5f)]
    [InlineData(-0.5f, true, -0.5f)]
    [InlineData(2f, true, 1f)]
    [InlineData(-2f, true, -1f)]
    public void BeltsRunWithTheVehicleSpeedAndDirection(float velocity, bool running, float direction) {
        // Rows: a z speed of 0.05 leaves both belts disabled with Direction 0.5, while -0.5, 2 and
        // -2 run them with Direction equal to the speed held within -1 to 1.
        Animator[] belts = { GameplayScene.Make("Belt1").AddComponent<Animator>(), GameplayScene.Make("Belt2").AddComponent<Animator>() };
        GameplayScene.Set(GameplayScene.Make("Belts").AddComponent<BeltController>(), "beltAnimators", belts);
        Run(0.5f);
        GameplayScene.Vehicle("Truck").GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, velocity);
        Run(0.1f);
        foreach (Animator belt in belts) {
            Assert.Equal(running, belt.enabled);
            Assert.Equal(direction, belt.GetFloat("Direction"));
        }
    }

    [Theory]
    [InlineData(0.1f, false)]
    [InlineData(1f, true)]
    public void ThePoliceCarMovesOnlyWhileThePlayerDrives(float velocity, bool running) {
        // Only the x speed is set: 0.1 leaves the police animator disabled, and 1 enables it.
        Animator police = GameplayScene.Make("PoliceCar").AddComponent<Animator>();
        police.gameObject.AddComponent<AnimatedPoliceCar>();
        GameplayScene.Vehicle("Truck").GetComponent<Rigidbody>().velocity = new Vector3(velocity, 0f, 0f);
        Run(0.5f);
        Assert.Equal(running, police.enabled);
    }

    [Fact]
    public void TheWorkerWalksToItsMovingTargetAndStops() {
        GameObject target = GameplayScene.Make("Target");
        target.transform.position = new Vector3(10f, 0f, 0f);
        GameObject worker = GameplayScene.Make("Worker");
        // A stopping distance of 1 is why the worker is expected to halt 0.9 to 1 unit from the
        // target.
        NavMeshAgent agent = worker.AddComponent<NavMeshAgent>();
        agent.stoppingDistance = 1f;
        Animator animator = worker.AddComponent<Animator>();
        worker.AddComponent<CharacterMovement>().targetObj = target;
        Run(1f);
        Assert.True(animator.GetBool("Walk"));

        // Moving the target mid-walk checks that the worker heads for the new position rather than
        // the first.
        target.transform.position = new Vector3(0f, 0f, 10f);
        Run(6f);
        Vector3 stop = worker.transform.position;
        // One more second with no movement shows the worker has stopped and cleared the Walk flag.
        Run(1f);
        Assert.False(animator.GetBool("Walk"));
        Assert.Equal(stop, worker.transform.position);
        Assert.InRange(Vector3.Distance(stop, target.transform.position), 0.9f, 1f);
    }

    [Fact]
    public void HelpSwapsItsButtons() {
        GameObject panel = GameplayScene.Make("Help");
        Animator animator = panel.AddComponent<Animator>();
        HelpController help = panel.AddComponent<HelpController>();
        GameObject helpButton = GameplayScene.Make("HelpButton"), closeButton = GameplayScene.Make("CloseButton", false);
        GameplayScene.Set(help, "helpButton", helpButton);
        GameplayScene.Set(help, "closeButton", closeButton);

        // Showing sets Movement and swaps which button is visible; hiding reverses both.
        help.showHelp();
        Assert.True(animator.GetBool("Movement") && closeButton.activeSelf && !helpButton.activeSelf);
        help.hideHelp();
        Assert.False(animator.GetBool("Movement") || closeButton.activeSelf || !helpButton.activeSelf);
    }

    [Fact]
    public void AModeShowsItsLevelListAndBackReturns() {
        LevelSelection selection = GameplayScene.Make("LevelSelection").AddComponent<LevelSelection>();
        selection.LevelScreen = GameplayScene.Make("LevelScreen", false);
        selection.ModeSelectionScreen = GameplayScene.Make("ModeSelectionScreen");
        selection.ScrollLevelSelection = new[] { GameplayScene.Make("Levels0"), GameplayScene.Make("Levels1", false) };
        selection.ModeImages = new[] { new Sprite(), new Sprite() };
        selection.ModeImage = GameplayScene.Make("ModeImage").AddComponent<Image>();

        // Mode 1 opens the level screen with list 1 alone visible, uses sprite 1 and stores
        // SelectedMode; back restores the mode screen, and BackToMainMenu loads MainMenu.
        selection.ModeSelection(1);
        Assert.True(selection.LevelScreen.activeSelf && !selection.ModeSelectionScreen.activeSelf);
        Assert.True(!selection.ScrollLevelSelection[0].activeSelf && selection.ScrollLevelSelection[1].activeSelf);
        Assert.Same(selection.ModeImages[1], selection.ModeImage.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedMode", 0));
        selection.BackButtonPressed();
        Assert.True(!selection.LevelScreen.activeSelf && selection.ModeSelectionScreen.activeSelf);
        selection.BackToMainMenu();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BeltPiecesMoveInALoopThroughTheirStartingPoints() {
        Transform[] pieces = { GameplayScene.Make("Piece0").transform, GameplayScene.Make("Piece1").transform, GameplayScene.Make("Piece2").transform };
        pieces[1].position = new Vector3(10f, 0f, 0f);
        pieces[2].position = new Vector3(10f, 0f, 10f);
        // Each piece heads for the next piece's starting point, and the last piece returns to the
        // first: piece 0 toward (10,0,0), piece 1 toward (10,0,10).
        RotationScript loop = GameplayScene.Make("Belt").AddComponent<RotationScript>();
        GameplayScene.Set(loop, "beltPieces", pieces);
        GameplayScene.Set(loop, "speed", 5f);
        // At speed 5, a 0.1 second step moves each piece 0.5.
        Engine.Step(0.1f);
        Assert.Equal(new Vector3(0.5f, 0f, 0f), pieces[0].position);
        Assert.Equal(new Vector3(10f, 0f, 0.5f), pieces[1].position);

        // Thirty-nine more steps make 40 in all, or 20 units. Piece 0 covers both 10-unit sides to
        // reach (10,0,10). Piece 1 covers one side, then 10 of the 14.142 diagonal, which is 7.071
        // on each axis.
        for (int i = 1; i < 40; i++) {
            Engine.Step(0.1f);
        }
        Assert.Equal(0f, Vector3.Distance(new Vector3(10f, 0f, 10f), pieces[0].position), 3);
        // 10 along the diagonal from (10, 0, 10) back to the first corner.
        Assert.Equal(0f, Vector3.Distance(new Vector3(2.929f, 0f, 2.929f), pieces[1].position), 3);
    }
}
