/*
 * Pauses this object's Animator while the first RCC_CarControllerV3 found in the scene moves
 * slower than 0.5, and plays it otherwise.
 */
using UnityEngine;

public class AnimatedPoliceCar : MonoBehaviour {
    private RCC_CarControllerV3 mainVehicle;
    // Use this for initialization
    void Start () {
        Invoke("initMainVehicle", 0.3f);
    }

    void initMainVehicle() {
        mainVehicle = FindObjectOfType<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update () {
        if (mainVehicle != null) {
            if (mainVehicle.speed < 0.5) {
                gameObject.GetComponent<Animator>().enabled = false;
            }
            else
            {
                gameObject.GetComponent<Animator>().enabled = true;
            }
        }
        else {
            // Without a vehicle the lookup is retried every frame, and the Animator stays as it
            // was until one is found.
            initMainVehicle();
        }
    }
}
