/*
 * Drives the Animator's integer Anim parameter with the constants below and remembers the last
 * state that was set.
 */
using UnityEngine;

public class SoldierAnimScript : MonoBehaviour
{
	public const int A_RUN = 0;
	public const int A_IDLE = 1;
	public const int A_FIRE_POSE = 2;
	public const int A_FIRE = 3;
	public const int A_SITIDLE = 4;
	public const int A_DEATHSTANDING = 10;
	public const int A_DEATHSITTING = 11;
	protected Animator animator;
	protected int lastAnimState = 2;

	private void Awake()
	{
		animator = gameObject.GetComponent<Animator>();
		animator.SetInteger("Anim", A_FIRE_POSE);
	}

	public void setAnimState(int state)
	{
		// A sitting death requested straight after running plays the standing death instead.
		if (state == A_DEATHSITTING && lastAnimState == A_RUN)
		{
			state = A_DEATHSTANDING;
		}
		animator.SetInteger("Anim", state);
		lastAnimState = state;
	}

	private void OnEnable()
	{
		// Each enable starts from running, so the first sitting death after enabling plays as
		// standing.
		lastAnimState = A_RUN;
	}

	private void Update()
	{

	}

	private void FellDown()
	{
		// Adds a short box collider, a light non-rotating rigidbody and a constant downward force
		// of 100 so the body drops.
		BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(1f, 0.6f, 1f);
		boxCollider.center = new Vector3(-0.02f, 1.01f, -0.03f);

		Rigidbody r = gameObject.AddComponent<Rigidbody>();
		r.freezeRotation = true;
		rigidbody.mass = 0.1f;

		ConstantForce f = gameObject.AddComponent<ConstantForce>();
		f.force = new Vector3(0f, -100f, 0f);
	}
}
