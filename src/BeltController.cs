/*
 * Drives a set of belt animators from the first RCC_CarControllerV3 in the scene. They stop below
 * speed 0.35 and play otherwise, and each frame a "Direction" float is set from the vehicle's
 * direction and speed. The vehicle is looked up 0.3 seconds after Start and retried each frame
 * until found.
 */
using UnityEngine;

public class BeltController : MonoBehaviour {

    [SerializeField]
    private Animator[] beltAnimators;
    private RCC_CarControllerV3 mainVehicle;
    // Use this for initialization
    void Start() {
        Invoke("initMainVehicle",0.3f);
    }

    void initMainVehicle() {
        mainVehicle = FindObjectOfType<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update () {
        if (mainVehicle != null)
        {
            if (mainVehicle.speed < 0.35f)
            {
                for (int i = 0; i < beltAnimators.Length; i++)
                {
                    beltAnimators[i].enabled = false;
                }
            }
            else
            {
                for (int i = 0; i < beltAnimators.Length; i++)
                {
                    beltAnimators[i].enabled = true;
                }
            }
            
            // A direction of -1 gives negative Direction values and any other direction gives
            // positive ones. Below 4.5 the magnitude is 0.5 and above it 1, so speed 3 in reverse
            // sets -0.5.
            if (mainVehicle.direction == -1)
            {
                if (mainVehicle.speed < 4.5 && mainVehicle.speed > 0)
                {
                    for (int i = 0; i < beltAnimators.Length; i++)
                    {
                        beltAnimators[i].SetFloat("Direction", -0.5f);
                    }

                }
                else if (mainVehicle.speed > 4.5f)
                {
                    for (int i = 0; i < beltAnimators.Length; i++)
                    {
                        beltAnimators[i].SetFloat("Direction", -1f);
                    }
                }
            }
            else
            {
                if (mainVehicle.speed < 4.5 && mainVehicle.speed > 0)
                {
                    for (int i = 0; i < beltAnimators.Length; i++)
                    {
                        beltAnimators[i].SetFloat("Direction", 0.5f);
                    }
                }
                else if (mainVehicle.speed > 4.5f)
                {
                    for (int i = 0; i < beltAnimators.Length; i++)
                    {
                        beltAnimators[i].SetFloat("Direction", 1f);
                    }
                }
            }
        }else{
           initMainVehicle();
        }
	}
}
