/*
 * Runs the mode menu. Choosing a mode index opens the level screen and shows only that mode's
 * level list and picture. The index is saved under SelectedMode, and back buttons return to the
 * mode screen or the main menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    public GameObject[] ScrollLevelSelection;

    public GameObject LevelScreen;
    public GameObject ModeSelectionScreen;

    public Sprite[] ModeImages;
    public Image ModeImage;

    void Start () {

    }
	
	void Update () {
		
	}

    public void ModeSelection(int num) {
        LevelScreen.SetActive(true);
        ModeSelectionScreen.SetActive(false);

        for (int i = 0; i < ScrollLevelSelection.Length; i++) {

            if ( i == num) {
                ScrollLevelSelection[i].SetActive(true);
            }
            else {
                ScrollLevelSelection[i].SetActive(false);
            }

        }

        // num must be a valid index into ModeImages. A number past ScrollLevelSelection just hides
        // every list.
        ModeImage.sprite = ModeImages[num];
        PlayerPrefs.SetInt("SelectedMode", num);
    }

    public void BackButtonPressed() {
        ModeSelectionScreen.SetActive(true);
        LevelScreen.SetActive(false);
    }

    public void BackToMainMenu() {
        MASHApplication.LoadLevel("MainMenu");
    }

}
