using UnityEngine;

public class RotationScript : MonoBehaviour {

    [SerializeField]
    private Transform[] beltPieces;

    [SerializeField]
    private float speed;


    /// <summary>
    /// Each piece moves toward the next piece's position, and the last toward the first, forming a
    /// loop at speed units per second.
    /// </summary>
    void Update () {

        for(int i = 0; i < beltPieces.Length; i++) {
            if(i < beltPieces.Length - 1) {

                beltPieces[i].position = Vector3.MoveTowards(beltPieces[i].position, beltPieces[i + 1].position, Time.deltaTime * speed);
            }
            else {
                beltPieces[i].position = Vector3.MoveTowards(beltPieces[i].position, beltPieces[0].position, Time.deltaTime * speed);
            }

        }
	}
}
