/*
 * Turns on the controller's distance slot at start, then every frame rewrites its text with the
 * vehicle-to-parking-point distance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DistanceCalculator : MonoBehaviour
{
    public GameObject RccVehicle;
    public GameObject ParkingPoint;
    public GameplayController gpController;

    void Start(){
        gpController.DistanceSlot.SetActive(true);
    }

    void Update()
    {
        // Scene units divided by 100 and truncated, so 250 units shows "2 km".
        gpController.DistanceText.text = (int)(Vector3.Distance(RccVehicle.transform.position, ParkingPoint.transform.position) / 100) + " km";
    }
}
