/*
 * Fails the level when this trigger touches a Worker- or PoliceCar-tagged collider. It shows a
 * matching message, then two seconds later hides it and reports the failure to
 * GameplayScreensHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {
    [SerializeField]
    private Text warningText;

    void Start () {
		
	}
	
    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Worker")) {
            warningText.text = "You hit the worker. Game Over";
            warningText.gameObject.SetActive(true);
            Invoke("LevelFail",2f );
        }
        else if (other.CompareTag("PoliceCar")) {
            warningText.text = "You hit the Car. Game Over";
            warningText.gameObject.SetActive(true);
            Invoke("LevelFail", 2f);
        }
    }

    void LevelFail() {
        warningText.gameObject.SetActive(false);
        GameplayScreensHandler.Instance.LevelDidFailedNonStatic();
    }

}
