using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameplayTests {

    public GameplayTests() {
        SceneManager.LoadScene("Gameplay");
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
    }

    internal static void Run(float seconds) {
        for (int i = 0; i < seconds * 60f - 0.5f; i++) {
            Engine.Step(GameplayScene.FrameTime);
        }
    }

    static GameplayController StartLevel(int level) {
        PlayerPrefs.SetInt("SelectedLevel", level);
        GameplayController gameplay = GameplayScene.Build();
        Engine.Step(GameplayScene.FrameTime);
        return gameplay;
    }

    [Theory]
    [InlineData(0, 30f, 20f)]
    [InlineData(1, 35f, 70f)]
    public void LevelStartShowsTheSelectedLevelAndItsObjective(int level, float distance, float height) {
        PlayerPrefs.SetInt("SelectedLevel", level);
        GameplayController gameplay = GameplayScene.Build();
        GameObject shown = GameplayScene.Make("Shown", false), hidden = GameplayScene.Make("Hidden");
        gameplay.Levels[level].objectsToActivate = new[] { shown };
        gameplay.Levels[level].objectsToDeactivate = new[] { hidden };
        Engine.Step(GameplayScene.FrameTime);

        Assert.True(gameplay.Levels[level].LevelObj.activeSelf && shown.activeSelf && !hidden.activeSelf);
        Assert.True(gameplay.Levels[1 - level].LevelObj == null);
        RCC_Camera view = gameplay.MainCamera.GetComponent<RCC_Camera>();
        Assert.Equal((distance, height), (view.distance, view.height));
        Assert.True(gameplay.Vehicles[level].activeSelf && !gameplay.Vehicles[1 - level].activeSelf);
        Assert.Equal(gameplay.Levels[level].VehiclePosition.position, gameplay.Vehicles[level].transform.position);
        Assert.Equal(gameplay.Levels[level].ObjectiveText[0], gameplay.TaskText.text);
        Assert.NotNull(GameObject.Find("ObjectiveScreen"));
        Assert.Equal(0.001f, Time.timeScale);
    }
}
