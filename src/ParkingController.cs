using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Completes the level when the Player stays in the trigger until the meter reaches 0.9, then 1.5 s
/// more.
/// </summary>
public class ParkingController : MonoBehaviour {

    [SerializeField]
    private GameObject parkingImage;

    bool flag, isTruckEnterd;

    void Start () {
        parkingImage.SetActive(false);
        flag = false;
        isTruckEnterd = false;
    }
	
    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            isTruckEnterd = true;
            parkingImage.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
            isTruckEnterd = false;
            parkingImage.SetActive(false);
        }
    }

    void levelCompleteNow() {
            parkingImage.SetActive(false);
        // Deactivating the spot stops Update, so the resets below cannot re-trigger completion.
        gameObject.SetActive(false);
        GameplayScreensHandler.Instance.LevelDidCompletedNonStatic();
        parkingImage.GetComponent<Image>().fillAmount = 0;
        isTruckEnterd = false;
    }

    void Update() {


        if (isTruckEnterd) {
            parkingImage.SetActive(true);
            // 0.01 per frame takes about 90 frames, 1.5 s at 60 fps, to reach 0.9. Leaving the
            // trigger keeps the fill.
            parkingImage.GetComponent<Image>().fillAmount += 0.01f;
        }
        else if (!isTruckEnterd) {
            parkingImage.SetActive(false);
        }

        if(parkingImage.GetComponent<Image>().fillAmount >= 0.9f && !flag) {
            Invoke("levelCompleteNow" , 1.5f);
            flag = true;
        }
    }
}
