// Stand-in for the car controller and camera of a third-party vehicle asset that can't be had
// here: only the members the scripts use.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
    // km/h, from the Rigidbody's velocity.
    public float speed;
    // -1 while moving backwards along transform.forward, else 1.
    public int direction = 1;

    void FixedUpdate() {
        Vector3 velocity = GetComponent<Rigidbody>().velocity;
        speed = velocity.magnitude * 3.6f;
        direction = Vector3.Dot(velocity, transform.forward) < 0f ? -1 : 1;
    }
}

public class RCC_Camera : MonoBehaviour {
    public float distance;
    public float height;
}
