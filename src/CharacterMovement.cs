using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Each frame sends this object's NavMeshAgent toward targetObj. Within stopping distance it halts
/// the agent and clears "Walk", and otherwise it resumes and walks.
/// </summary>
public class CharacterMovement : MonoBehaviour {
    public GameObject targetObj;
    [HideInInspector]
    public NavMeshAgent agent;

    // Use this for initialization
    void Start () {
        agent = GetComponent<NavMeshAgent>();
    }
	
	// Update is called once per frame
	void Update () {
        // The destination is reset every frame, so a moving target is followed.
        agent.destination = targetObj.transform.position;

        if (agent.remainingDistance <= agent.stoppingDistance )
        {
            GetComponent<Animator>().SetBool("Walk",false);
            agent.Stop();
        }
        else
        {
            GetComponent<Animator>().SetBool("Walk",true);
            agent.Resume();
        }
    }
}
