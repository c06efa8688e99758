/*
 * Moves the carrier between random child points of targets. It turns toward a chosen point over
 * RotateTime seconds, slides there over MoveTime seconds, and then picks a new point starting from
 * where it stopped.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarrierMovement : MonoBehaviour {

	public GameObject targets;
	private Transform[] trans;
	private int index;	
	private Quaternion IR;
	private Quaternion FR;
	private Vector3 IP;
	private Vector3 FP;
	private float RotationTimer;
	public int RotateTime;
	private float MovementTimer;
	public int MoveTime;

	private List<Transform> childrens = new List<Transform>(); 

	// Use this for initialization
	void Start () {
		IP = transform.position;
		IR = transform.rotation;
		
		trans = targets.GetComponentsInChildren<Transform>();
		
		foreach (Transform t in trans)
		{
			// GetComponentsInChildren also returns the container's own Transform; this name test
			// is what drops it from the list.
			if (!t.name.Equals("AirCareerTargets"))
			{
				childrens.Add(t);
			}
		}
		
		trans = childrens.ToArray();
		index = Random.Range(0, trans.Length);
		FR = Quaternion.LookRotation(trans[index].transform.position - transform.position, Vector3.up);
		FP = trans[index].transform.position;
		RotationTimer = 0;
		MovementTimer = 0;
		// These values replace any Inspector values. At 20000 and 50000 seconds, one turn takes
		// over five hours of play and one slide nearly fourteen.
		RotateTime = 20000;
		MoveTime = 50000;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (RotationTimer < RotateTime)
		{
			RotationTimer += Time.deltaTime;
			transform.rotation = Quaternion.Slerp(IR, FR, RotationTimer/RotateTime);
		}
		
		else
		{
			// The slide ends when the position matches FP or the timer runs out. If the same index
			// is drawn again, the cycle restarts from the current pose.
			if (transform.position != FP && MovementTimer < MoveTime)
			{
				MovementTimer += Time.deltaTime;
				transform.position = Vector3.Lerp(IP, FP, MovementTimer/MoveTime);
			}
			else
			{
				index = Random.Range(0, trans.Length);
				IP = transform.position;
				IR = transform.rotation;
				RotationTimer = 0;
				MovementTimer = 0;
				FR = Quaternion.LookRotation(trans[index].transform.position - transform.position, Vector3.up);
				FP = trans[index].transform.position;
			}
		}
	}
}
