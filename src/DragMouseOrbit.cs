/*
 * Orbits the camera around a target by mouse drag, with momentum and wall avoidance. OnEnable
 * takes the starting yaw and pitch from the current rotation and finds a Player-tagged target if
 * none is set. LateUpdate turns drag movement into velocities, adds them to yaw and pitch, and
 * clamps pitch and distance. It pulls the camera in when a linecast hits the layer mask.
 * Velocities decay every frame, so the orbit coasts to a stop after release, and presses over UI
 * are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[AddComponentMenu("Camera-Control/Mouse drag Orbit with zoom")]
public class DragMouseOrbit : MonoBehaviour
{
    public Transform target;
    public LayerMask Layermask;
    public float distance = 5.0f;

    //horizontal rotation and vertical rotation
    public float xSpeed = 2.0f;
    public float ySpeed = 2.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float distanceMin = .5f;
    public float distanceMax = 15f;
    public float smoothTime = 2f;

    float rotationYAxis = 0.0f;
    float rotationXAxis = 0.0f;

    float velocityX = 0.0f;
    float velocityY = 0.0f;

    bool dragging = false;

    void OnEnable(){

        if (!target && GameObject.FindGameObjectWithTag("Player")!=null)
            target = GameObject.FindGameObjectWithTag("Player").transform;

        Vector3 angles = transform.eulerAngles;
        rotationYAxis = angles.y;
        rotationXAxis = angles.x;

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;

		// When the target has a DragMouseConfig, its SetDistance is called once the angles are set
		// up.
		if (target && target.GetComponent<DragMouseConfig>())
			target.GetComponent<DragMouseConfig>().SetDistance();

    }

    void LateUpdate()
    {
        if( target )
        {
            if(!IsPointerOverUIObject())
            {
                // A drag starts only on a press made off the UI with nothing selected in the
                // EventSystem, and the release check ends it.
                if (Input.GetMouseButtonDown(0) && EventSystem.current.currentSelectedGameObject == null)
                    dragging = true;
                else if (Input.GetMouseButtonUp(0) && EventSystem.current.currentSelectedGameObject == null)
                    dragging = false;
                else if (Input.GetMouseButton(0) && dragging && EventSystem.current.currentSelectedGameObject == null)
                {
                    // Horizontal velocity grows with distance: at distance 10 the same mouse move
                    // adds twice what it adds at 5.
                    velocityX += xSpeed * Input.GetAxis("Mouse X") * distance * 0.02f;
                    velocityY += ySpeed * Input.GetAxis("Mouse Y") * 0.02f;
                }
            }

            rotationYAxis += velocityX;
            rotationXAxis -= velocityY;
            rotationXAxis = ClampAngle(rotationXAxis, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(rotationXAxis, rotationYAxis, 0);

            distance = Mathf.Clamp(distance, distanceMin, distanceMax);
            RaycastHit hit;
            float viewDistance = distance;
            // If anything on the layer mask lies between the target and the wanted camera spot,
            // the camera is placed at the hit distance instead.
            if (Physics.Linecast(target.position, rotation * new Vector3(0.0f, 0.0f, -distance) + target.position, out hit,Layermask))
            {
                viewDistance = hit.distance;
            }
            Vector3 negDistance = new Vector3(0.0f, 0.0f, -viewDistance);
            Vector3 position = rotation * negDistance + target.position;

            transform.rotation = rotation;
            transform.position = position;

            // Lerp toward zero with factor deltaTime*smoothTime: at 60 fps and smoothTime 2, about
            // 3.3% of the velocity is removed per frame.
            velocityX = Mathf.Lerp(velocityX, 0, Time.deltaTime * smoothTime);
            velocityY = Mathf.Lerp(velocityY, 0, Time.deltaTime * smoothTime);
        }
        else
            if(GameObject.FindGameObjectWithTag("Player")!=null)
            target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    /// <summary>
    /// Wraps once by 360 before clamping, so -370 becomes -10 and then stays inside min..max. An
    /// angle beyond ±720 is wrapped only once.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// True when any EventSystem raycaster finds something under the mouse, which makes LateUpdate
    /// skip drag input.
    /// </summary>
    private bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
