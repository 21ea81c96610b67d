using UnityEngine;

public class RotationScript : MonoBehaviour {

    [SerializeField]
    private Transform[] beltPieces;

    [SerializeField]
    private float speed;

    // The loop's corners, where the pieces stand at the start, and the corner each piece heads for.
    private Vector3[] loopPoints;
    private int[] nextPoints;

    void Start () {
        loopPoints = new Vector3[beltPieces.Length];
        nextPoints = new int[beltPieces.Length];
        for(int i = 0; i < beltPieces.Length; i++) {
            loopPoints[i] = beltPieces[i].position;
            nextPoints[i] = (i + 1) % beltPieces.Length;
        }
    }

    /// <summary>
    /// Each piece moves toward the next corner, and from the last corner to the first, forming a
    /// loop at speed units per second.
    /// </summary>
    void Update () {

        for(int i = 0; i < beltPieces.Length; i++) {
            beltPieces[i].position = Vector3.MoveTowards(beltPieces[i].position, loopPoints[nextPoints[i]], Time.deltaTime * speed);
            if(beltPieces[i].position == loopPoints[nextPoints[i]]) {
                nextPoints[i] = (nextPoints[i] + 1) % beltPieces.Length;
            }

        }
	}
}
