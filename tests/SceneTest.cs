using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with nothing saved, time at full speed and the mouse up.
/// </summary>
public abstract class SceneTest {

    protected SceneTest() {
        SceneManager.LoadScene("Test");
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Input.SetMouse(false, 0f, 0f);
    }

    protected static void Run(float seconds) {
        for (int i = 0; i < seconds / GameplayScene.FrameTime - 0.5f; i++) {
            Engine.Step(GameplayScene.FrameTime);
        }
    }

    protected static GameplayController StartLevel(int level) {
        PlayerPrefs.SetInt("SelectedLevel", level);
        GameplayController gameplay = GameplayScene.Build();
        Engine.Step(GameplayScene.FrameTime);
        return gameplay;
    }

    protected static Collider Tagged(string tag) {
        GameObject go = GameplayScene.Make(tag);
        go.tag = tag;
        return go.AddComponent<BoxCollider>();
    }

    protected static bool Shown(string name) {
        return GameObject.Find(name) != null;
    }
}
