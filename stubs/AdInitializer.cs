// Stand-in for the ad service: it shows no ad and only logs which one was asked for.
using UnityEngine;

public static class AdInitializer {
    public static void ShowGamePausedAdd() {
        Debug.Log("Ad: game paused");
    }

    public static void ShowGameCompleteScreenAdd() {
        Debug.Log("Ad: game complete screen");
    }

    public static void ShowGameFaillScreenAdd() {
        Debug.Log("Ad: game fail screen");
    }

    public static void ShowBackToMainMenuScreenAdd() {
        Debug.Log("Ad: back to main menu");
    }
}
