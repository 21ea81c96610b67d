/*
 * Drives the gameplay controller and screens handler through level start, the objective popup, the
 * camera split, pause, completion, unlocking and the end buttons. Most tests store a level in
 * PlayerPrefs, build the scene and step one frame so start-up runs. They then call the public
 * handlers directly and check which objects are active, Time.timeScale and the stored prefs. Run
 * steps whole frames, so a pair of Run calls brackets the moment something changes.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameplayTests : SceneTest {

    [Theory]
    [InlineData(0, 30f, 20f)]
    [InlineData(1, 35f, 70f)]
    public void LevelStartShowsTheSelectedLevelAndItsObjective(int level, float distance, float height) {
        // SelectedLevel is stored before Build because the controller is expected to read it when
        // it starts on the following frame step.
        PlayerPrefs.SetInt("SelectedLevel", level);
        GameplayController gameplay = GameplayScene.Build();
        GameObject shown = GameplayScene.Make("Shown", false), hidden = GameplayScene.Make("Hidden");
        gameplay.Levels[level].objectsToActivate = new[] { shown };
        gameplay.Levels[level].objectsToDeactivate = new[] { hidden };
        Engine.Step(GameplayScene.FrameTime);

        Assert.True(gameplay.Levels[level].LevelObj.activeSelf && shown.activeSelf && !hidden.activeSelf);
        // With the two data rows 0 and 1, 1 - level picks the other level, whose object is
        // expected to be null after start-up.
        Assert.True(gameplay.Levels[1 - level].LevelObj == null);
        RCC_Camera view = gameplay.MainCamera.GetComponent<RCC_Camera>();
        Assert.Equal((distance, height), (view.distance, view.height));
        Assert.True(gameplay.Vehicles[level].activeSelf && !gameplay.Vehicles[1 - level].activeSelf);
        Assert.Equal(gameplay.Levels[level].VehiclePosition.position, gameplay.Vehicles[level].transform.position);
        Assert.Equal(gameplay.Levels[level].ObjectiveText[0], gameplay.TaskText.text);
        Assert.True(Shown("ObjectiveScreen"));
        // 0.001 holds the game nearly still while the objective screen is up; pause uses 0.01
        // instead.
        Assert.Equal(0.001f, Time.timeScale);
    }

    [Fact]
    public void ClosingTheObjectiveResumesAndShowsTheWarningLater() {
        GameplayController gameplay = StartLevel(0);
        gameplay.hideObjective();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("ObjectiveScreen"));

        // Run(6.9) then Run(0.2) brackets the second objective line appearing as a warning about
        // seven seconds after the popup closes; by 14.1 seconds it is hidden again.
        Run(6.9f);
        Assert.False(gameplay.warningText.gameObject.activeSelf);
        Run(0.2f);
        Assert.True(gameplay.warningText.gameObject.activeSelf);
        Assert.Equal(gameplay.Levels[0].ObjectiveText[1], gameplay.warningText.text);
        Run(7f);
        Assert.False(gameplay.warningText.gameObject.activeSelf);
    }

    [Fact]
    public void ASingleObjectiveGivesNoWarning() {
        GameplayController gameplay = GameplayScene.Build();
        // With one line there is no ObjectiveText[1], so nothing is left to show as the delayed
        // warning.
        gameplay.Levels[0].ObjectiveText = new[] { "Park." };
        Engine.Step(GameplayScene.FrameTime);
        gameplay.hideObjective();
        Run(8f);
        Assert.False(gameplay.warningText.gameObject.activeSelf);
    }

    [Fact]
    public void TheCameraButtonSplitsThenJoinsTheView() {
        GameplayController gameplay = StartLevel(0);
        // Each call toggles the view. Splitting moves the main camera to the right half (rect.x
        // 0.5), and the third call shows the toggle repeats rather than sticking.
        gameplay.ChangeCameraFunctionality();
        Assert.True(gameplay.SplitCamera.activeSelf && gameplay.SplitCameraBorder.activeSelf);
        Assert.Equal(0.5f, gameplay.MainCamera.GetComponent<Camera>().rect.x);
        gameplay.ChangeCameraFunctionality();
        Assert.False(gameplay.SplitCamera.activeSelf || gameplay.SplitCameraBorder.activeSelf);
        Assert.Equal(0f, gameplay.MainCamera.GetComponent<Camera>().rect.x);
        gameplay.ChangeCameraFunctionality();
        Assert.True(gameplay.SplitCamera.activeSelf);
    }

    [Fact]
    public void PauseSlowsTheGameAndResumeRestoresIt() {
        StartLevel(0);
        GameplayScreensHandler.Instance.PauseButtonPressed();
        Assert.True(Shown("PauseScreen"));
        Assert.Equal(0.01f, Time.timeScale);
        GameplayScreensHandler.Instance.ResumeButtonPressed();
        Assert.False(Shown("PauseScreen"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelCompleteShowsTheCompleteScreenOnce() {
        StartLevel(0);
        // Console output is captured across two completion calls and restored before the asserts;
        // exactly one logged line shows the second call did no further work.
        TextWriter console = Console.Out, log = new StringWriter();
        Console.SetOut(log);
        GameplayScreensHandler.LevelDidCompleted();
        GameplayScreensHandler.LevelDidCompleted();
        Console.SetOut(console);

        Assert.True(Shown("GameCompleteScreen"));
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Single(log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void AGivenCardComesBeforeTheCompleteScreen() {
        StartLevel(0);
        // With the flag set, completion stops at the card screen, and the gift callback then swaps
        // it for the complete screen.
        GameplayScreensHandler.Instance.GiveCardOnLevelComplete = true;
        GameplayScreensHandler.LevelDidCompleted();
        Assert.True(Shown("RandomCardScreen") && !Shown("GameCompleteScreen"));
        GameplayScreensHandler.Instance.GiftDidGivenNonStatic();
        Assert.True(!Shown("RandomCardScreen") && Shown("GameCompleteScreen"));
    }

    // unlocked 0: a fresh game, nothing stored.
    [Theory]
    [InlineData(0, 0, 2)]
    [InlineData(2, 3, 4)]
    [InlineData(0, 3, 3)]
    [InlineData(9, 10, 10)]
    public void CompletingTheHighestUnlockedLevelUnlocksTheNext(int level, int unlocked, int expected) {
        // Traced rows: level 2 with three unlocked is the highest, so the count becomes 4; level 0
        // with three is not, so it stays 3; level 9 with ten stays 10; a fresh game completing
        // level 0 ends at 2. SelectedLevel changes after start-up, so completion reads the new
        // value.
        StartLevel(0);
        PlayerPrefs.SetInt("SelectedLevel", level);
        // Zero skips the write, leaving the key absent as in a new save.
        if (unlocked > 0) {
            PlayerPrefs.SetInt("UnlockedLevelsCount", unlocked);
        }
        GameplayScreensHandler.LevelDidCompleted();
        Assert.Equal(expected, PlayerPrefs.GetInt("UnlockedLevelsCount", 0));
    }

    [Theory]
    [InlineData("RestartButtonPressed", 3, "Gameplay", 3)]
    [InlineData("HomeButtonPressed", 3, "LevelSelection", 3)]
    [InlineData("NextLevelButtonPressed", 3, "Gameplay", 4)]
    [InlineData("NextLevelButtonPressed", 9, "Gameplay", 9)]
    public void EndButtonsLoadTheirSceneAtFullSpeed(string button, int level, string scene, int nextLevel) {
        GameplayScreensHandler screens = GameplayScene.Make("Screens").AddComponent<GameplayScreensHandler>();
        PlayerPrefs.SetInt("SelectedLevel", level);
        // Slowing time first proves each button restores full speed.
        Time.timeScale = 0.01f;
        typeof(GameplayScreensHandler).GetMethod(button).Invoke(screens, null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // Next advances 3 to 4 but leaves 9 at 9; restart and home keep the level unchanged.
        Assert.Equal(nextLevel, PlayerPrefs.GetInt("SelectedLevel", 0));
    }

    [Fact]
    public void TheExamplePlaysTheChosenLevelToItsEnd() {
        // The argument 1 picks level 1, which the program is expected to play through to the
        // complete screen.
        Program.Main(new[] { "1" });
        Assert.Equal(1, GameplayController.Instance.selectedLevel);
        Assert.True(Shown("GameCompleteScreen"));
    }
}
