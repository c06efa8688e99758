/*
 * Flies this object along a four-point path over 15 seconds while facing along it, then has
 * Cinematics turn the helicopter toward its target; at 20 seconds it enables the Animator.
 */
using UnityEngine;

public class MoveTowardsTarget : MonoBehaviour
{
	public Transform[] Target;
	private float speed;

	public Cinematics cin;

	// Use this for initialization
	void Start ()
	{
		LeanTween.move(gameObject, new Vector3[]{Target[0].position, Target[1].position, Target[2].position, Target[3].position}, 15).setEase(LeanTweenType.easeOutSine).setOrientToPath(true).setOnComplete(() => {cin.MatchHeliRotation();});
		Invoke("moveTowardsTutorialTarget", 20f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void moveTowardsTutorialTarget()
	{
		GetComponent<Animator>().enabled = true;
	}
}
