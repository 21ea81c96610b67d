/*
 * Slides the help panel in or out through its Animator's Movement bool and swaps which of the help
 * and close buttons is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpController : MonoBehaviour {

    [SerializeField]
    private GameObject helpButton;

    [SerializeField]
    private GameObject closeButton;

    void Start () {
		
	}
	
	public void showHelp() {
        GetComponent<Animator>().SetBool("Movement", true);
        closeButton.SetActive(true);
        helpButton.SetActive(false);
    }

    public void hideHelp() {
        GetComponent<Animator>().SetBool("Movement", false);
        closeButton.SetActive(false);
        helpButton.SetActive(true);
    }

}
