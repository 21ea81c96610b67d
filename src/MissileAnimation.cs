/*
 * A parking zone that ends the level with a rocket launch. While a Player-tagged collider stays
 * inside the trigger, the parking image fills by 0.01 per frame, and at 0.9 a timed chain is
 * scheduled. CountDownTimer hides the vehicle, zone and map and switches to the cutscene camera.
 * Ignition follows 10.5 s later. The shuttle is released and pushed upward 7.5 s after that, and
 * the level is reported complete after another 7.5 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissileAnimation : MonoBehaviour {
    public bool isFinalObj;

    private GameObject enteredVehicle;

    public GameObject parkingImage;
    bool isCalledOnce=false, isTruckEntered;

    public GameObject SpaceShuttle;
    public GameObject LaunchMissile_Sound;
    public GameObject Rcc_Vehicle;
    public GameObject Ignition;
    public GameObject Cam;
    public GameObject BlackOut;
    public GameObject RccCam;
    public GameObject map;


    bool ShootMissile = false;

    void Start() {
        Cam.SetActive(false);
        ShootMissile = false;
        // Kinematic, so the shuttle stays put until Start_MissileAnimation releases it.
        SpaceShuttle.GetComponent<Rigidbody>().isKinematic = true;
        SpaceShuttle.SetActive(false);
        LaunchMissile_Sound.SetActive(false);
        Ignition.SetActive(false);
    }

    /// <summary>
    /// Resets the zone each time it is enabled, apart from the one-time setup in Start.
    /// </summary>
    private void OnEnable() {
        parkingImage.SetActive(false);
        isCalledOnce = false;
        isTruckEntered = false;
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            isTruckEntered = true;
            parkingImage.SetActive(true);
            enteredVehicle = other.gameObject;
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
            isTruckEntered = false;
            parkingImage.SetActive(false);
        }
    }

    void levelCompleteNow() {
        LaunchMissile_Sound.SetActive(false);
        GameplayScreensHandler.Instance.LevelDidCompletedNonStatic();
    }

    void CountDownTimer() {
        Rcc_Vehicle.SetActive(false);
        parkingImage.SetActive(false);
        // Turning off the collider, child and renderer hides the zone and stops further trigger
        // events.
        GetComponent<BoxCollider>().enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<MeshRenderer>().enabled = false;
        map.SetActive(false);

        parkingImage.GetComponent<Image>().fillAmount = 0;
        isTruckEntered = false;

        BlackOut.SetActive(true);
        RccCam.SetActive(false);
        Cam.SetActive(true);

        SpaceShuttle.SetActive(true);

        LaunchMissile_Sound.SetActive(true);

        Invoke("_Ignition", 10.5f);
    }

    void _Ignition() {
        Ignition.SetActive(true);
        Invoke("Start_MissileAnimation", 7.5f);
    }

    void Start_MissileAnimation() {
        ShootMissile = true;
        SpaceShuttle.GetComponent<Rigidbody>().isKinematic = false;

        Invoke("levelCompleteNow", 7.5f);
    }

    void Update() {

        if (ShootMissile) {
            // Adds 100 units of upward force on every rendered frame while the launch runs.
            SpaceShuttle.GetComponent<Rigidbody>().AddForce(0, 100f, 0);
        }

        if (isTruckEntered) {
            parkingImage.SetActive(true);
            // Grows per frame, so at 60 fps it reaches 0.9 after 90 frames, about 1.5 s. Leaving
            // the zone pauses the fill without resetting it.
            parkingImage.GetComponent<Image>().fillAmount += 0.01f;
        }

        else if (!isTruckEntered) {
            parkingImage.SetActive(false);
        }

        // isCalledOnce stops the countdown from being scheduled again on every later frame.
        if (parkingImage.GetComponent<Image>().fillAmount >= 0.9f && !isCalledOnce) {
            Invoke("CountDownTimer", 1.5f);
            isCalledOnce = true;
        }
    }

    /// <summary>
    /// Makes the last Player collider that entered the trigger kinematic, holding it in place.
    /// </summary>
    void StopVehicle() {
        enteredVehicle.GetComponent<Rigidbody>().isKinematic = true;
    }

}
