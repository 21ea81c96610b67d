using UnityEngine;
using UnityEngine.UI;

public class BarrierController : MonoBehaviour {

	[SerializeField]
	private GameObject Barrier;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerEnter(Collider other)
    {
		
		// Only the Player tag lifts the barrier. Up is never set back to false here.
		if(other.gameObject.CompareTag("Player")){
			Barrier.GetComponent<Animator>().SetBool("Up",true);
		}

    }
}
