/*
 * Sets up the chosen level at scene start and runs the objective and camera-split UI. Awake
 * publishes the static Instance. Start reads the saved level index, keeps that level and destroys
 * the others, and puts the level's vehicle at its spawn point. It then nearly stops time behind
 * the objective screen. hideObjective, called from outside, restores normal time and, if a second
 * objective line exists, shows it later as a timed warning.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameplayController : MonoBehaviour {

    public static GameplayController Instance;

    [Header("Cameras")]
    public GameObject SplitCamera;
    public GameObject MainCamera;

    [Header("Vehicles")]
    public GameObject[] Vehicles;

    [Header("Levels Info")]
    public LevelsDetails[] Levels;

    [Header("UI Texts")]
    public Text TaskText;
    public Text DistanceText;
    public Text warningText;

    [Header("UI Screens")]
    [SerializeField]
    private GameObject objectiveScreen;

    [Space(10)]
    public GameObject SplitCameraBorder;
    public GameObject DistanceSlot;
    public GameObject HelpButton;
    public GameObject CloseButton;

    [HideInInspector]
    public int selectedLevel;

    [HideInInspector]
    public LevelsDetails selectedLevelDetail;

    bool cameraSplit;

    void Awake() {
        Instance = this;
    }

	void Start () {
        // Defaults to level 0 when nothing is saved. The index is matched against positions in
        // Levels, so an out-of-range value activates no level.
        selectedLevel = PlayerPrefs.GetInt("SelectedLevel", 0);

        cameraSplit = false;

        initLevels();
        initVehicle();
        initObjective();

    }

    #region INIT_METHODS

    void initLevels() {

        for (int i = 0; i < Levels.Length; i++) {

            if (i == selectedLevel) {
                selectedLevelDetail = Levels[i];
                selectedLevelDetail.LevelObj.SetActive(true);

                for (int j = 0; j < selectedLevelDetail.objectsToActivate.Length; j++) {
                    if (selectedLevelDetail.objectsToActivate[j] != null) {
                        selectedLevelDetail.objectsToActivate[j].SetActive(true);
                    }
                }

                for (int j = 0; j < selectedLevelDetail.objectsToDeactivate.Length; j++) {
                    if (selectedLevelDetail.objectsToDeactivate[j] != null) {
                        selectedLevelDetail.objectsToDeactivate[j].SetActive(false);
                    }
                }

                // check for camera position
                if (selectedLevelDetail.isTopView) {
                    // Top-view levels lift the RCC camera much higher: height 70 against 20 for
                    // the normal view.
                    MainCamera.GetComponent<RCC_Camera>().distance = 35f;
                    MainCamera.GetComponent<RCC_Camera>().height = 70f;
                }
                else {
                    MainCamera.GetComponent<RCC_Camera>().distance = 30f;
                    MainCamera.GetComponent<RCC_Camera>().height = 20f;
                }
            }
            else {
                // Unselected levels are destroyed, not just hidden, so they can't be turned back
                // on later in this scene.
                Destroy(Levels[i].LevelObj);
            }
        }

    }

    void initVehicle() {

        // Every listed vehicle is hidden first, then only the level's own vehicle is moved to the
        // spawn transform and shown.
        for(int i = 0; i < Vehicles.Length; i++) {
            Vehicles[i].SetActive(false);
        }

        selectedLevelDetail.levelVehicle.transform.position = selectedLevelDetail.VehiclePosition.position;
        selectedLevelDetail.levelVehicle.transform.rotation = selectedLevelDetail.VehiclePosition.rotation;
        selectedLevelDetail.levelVehicle.SetActive(true);
    }

    void initObjective() {
        // A timeScale of 0.001 keeps time barely moving, and Invoke delays scale with it. The game
        // stays effectively frozen until hideObjective sets it back to 1.
        Time.timeScale = 0.001f;
        TaskText.text = selectedLevelDetail.ObjectiveText[0];
        objectiveScreen.SetActive(true);
    }

    void initWarningText() {
        warningText.text = selectedLevelDetail.ObjectiveText[1];
        warningText.gameObject.SetActive(true);
        Invoke("RemoveUI", 7f);
    }

    void RemoveUI() {
        warningText.gameObject.SetActive(false);
    }

    public void hideObjective() {
        Time.timeScale = 1f;
        objectiveScreen.SetActive(false);

        if ( selectedLevelDetail.ObjectiveText.Length > 1) {
            // The warning appears seven seconds after the objective closes, and RemoveUI hides it
            // seven seconds after that.
            Invoke("initWarningText", 7f);
        }
    }

    #endregion

    #region Helper_Methods

    /// <summary>
    /// Flips cameraSplit, which Start sets to false, and applies the matching camera layout.
    /// </summary>
    public void ChangeCameraFunctionality() {

        // if camera is split change to single 
        if (cameraSplit) {
            cameraSplit = false;
            SingleCamera();
        }

        // if camera is single show split cameras
        else {
            cameraSplit = true;
            SplitCameras();
        }
    }


    public void SplitCameras() {
         SplitCameraBorder.SetActive(true);
        SplitCamera.SetActive(true);
        // The viewport starts at the horizontal midpoint, so the main camera draws only on the
        // right half of the screen.
        MainCamera.GetComponent<Camera>().rect = new Rect(0.5f, 0f, 1f, 1f);
    }

    public void SingleCamera() {
        SplitCameraBorder.SetActive(false);
        SplitCamera.SetActive(false);
        MainCamera.GetComponent<Camera>().rect = new Rect(0f, 0f, 1f, 1f);
    }

    #endregion

}
