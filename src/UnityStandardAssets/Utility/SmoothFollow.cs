using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField]
        Transform target;
        [SerializeField]
        float rotationDamping;
        [SerializeField]
        float heightDamping;
        [SerializeField]
        float distance = 10f;
        [SerializeField]
        float height = 5f;


        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target){
                // The Player lookup runs every frame until a target is found. The method returns
                // even on success, so following starts on the next frame.
                if (GameObject.FindGameObjectWithTag("Player") != null)
                {
                    target = GameObject.FindGameObjectWithTag("Player").transform;
                }
                return;
            }


            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            // The camera aims for a fixed offset above the target. For example, a target at y 2
            // with height 5 gives a wanted height of 7.
            float wantedHeight = target.position.y + this.height;

            // rotationDamping and heightDamping default to 0, which keeps the camera from turning
            // or rising. When damping times deltaTime reaches 1, Lerp clamps and the camera snaps
            // straight to the wanted value.
            float currentRotationAngle = this.transform.eulerAngles.y;
            float currentHeight = this.transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, this.heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            this.transform.position = target.position;
            // Only the damped yaw is used, so the camera stays level behind the target. For
            // example, yaw 0 and distance 10 put it 10 units along -z.
            this.transform.position -= currentRotation * Vector3.forward * this.distance;

            // Set the height of the camera
            this.transform.position = new Vector3(this.transform.position.x, currentHeight, this.transform.position.z);

            // Always look at the target
            this.transform.LookAt(target);
        }
    }
}
