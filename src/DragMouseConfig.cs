using UnityEngine;

/// <summary>
/// Put on an orbit target: holds the orbit distance for that target, which DragMouseOrbit takes
/// when it is enabled.
/// </summary>
public class DragMouseConfig : MonoBehaviour {

    public float distance = 5.0f;

    public void SetDistance() {
        FindObjectOfType<DragMouseOrbit>().distance = distance;
    }
}
