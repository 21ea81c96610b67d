/*
 * Logs every collision and fails the level through GameplayScreensHandler when the object hit is
 * named "Terrain".
 */
using UnityEngine;

public class CollisionCheck : MonoBehaviour
{

    public GameObject GamePlayScreenHandle;
    // Use this for initialization
    void Start()
    {

    }

    void OnCollisionEnter(Collision col) {
        Debug.Log("Collision entered" +col.gameObject.name);
        // This matches the exact object name, not a tag.
        if (col.gameObject.name == "Terrain") {
            Debug.Log("Collision entered terrain");
            GameplayScreensHandler.Instance.LevelDidFailedNonStatic();
        }
        
    }


}
