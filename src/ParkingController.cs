/*
 * Completes the level once a Player-tagged collider has stayed in this trigger long enough. The
 * parking image fills by 0.01 per frame while the collider is inside. At 0.9 a single completion
 * call is scheduled 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingController : MonoBehaviour {

    [SerializeField]
    private GameObject parkingImage;

    bool isCalledOnce, isTruckEntered;

    void Start () {
        parkingImage.SetActive(false);
        isCalledOnce = false;
        isTruckEntered = false;
    }
	
    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            isTruckEntered = true;
            parkingImage.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.CompareTag("Player")) {
            isTruckEntered = false;
            parkingImage.SetActive(false);
        }
    }

    void levelCompleteNow() {
            parkingImage.SetActive(false);
        // Disables this zone before reporting completion, so its Update stops running.
        gameObject.SetActive(false);
        GameplayScreensHandler.Instance.LevelDidCompletedNonStatic();
        parkingImage.GetComponent<Image>().fillAmount = 0;
        isTruckEntered = false;
    }

    void Update() {


        if (isTruckEntered) {
            parkingImage.SetActive(true);
            parkingImage.GetComponent<Image>().fillAmount += 0.01f;
        }
        else if (!isTruckEntered) {
            parkingImage.SetActive(false);
        }

        // isCalledOnce is set false only in Start, so a zone completes at most once.
        if(parkingImage.GetComponent<Image>().fillAmount >= 0.9f && !isCalledOnce) {
            Invoke("levelCompleteNow" , 1.5f);
            isCalledOnce = true;
        }
    }
}
