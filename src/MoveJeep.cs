/*
 * Drives the jeep with a NavMeshAgent toward random children of TargetGO. It picks a new one each
 * time it comes within distanceFromTarget units.
 */
using UnityEngine;

public class MoveJeep : MonoBehaviour {
	
	private Transform[] Targets;	
	public GameObject TargetGO;
	private int  index;
	private NavMeshAgent agent;
	
	public int distanceFromTarget = 5; 
	
	// Use this for initialization
	void Start () {
		// TargetGO's own Transform is included, so it can also be chosen as a destination.
		Targets = TargetGO.GetComponentsInChildren<Transform>();
		index = Random.Range(0, Targets.Length);
		agent = GetComponent<NavMeshAgent>();
		agent.SetDestination(Targets[index].position);
		gameObject.transform.LookAt(Targets[index].position);
	}
	
	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance(Targets[index].position, transform.position);
		if (distance > distanceFromTarget)
			return;
		// The point just reached may be picked again.
		index = Random.Range(0,Targets.Length);
		agent.SetDestination(Targets[index].position);
		gameObject.transform.LookAt(Targets[index].position);	
	}
}
