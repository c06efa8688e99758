/*
 * Runs a staged boss fight. Tanks are woken in pairs and driven to two fixed target positions,
 * then turrets are woken in pairs, then the boss guns. Update first turns the current tank pair
 * toward its targets, then slides it there, and every frame it reaches the end it starts three
 * coroutines whose checks decide whether the next stage opens. activateTurn is the shared counter
 * that gates the stages: each tank or turret wave adds one, turrets need at least two and the boss
 * at least four.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class BossComponentsMovement : MonoBehaviour {

	public GameObject boss;
	public GameObject[] bossGuns;
	public GameObject[] tanks;
	public GameObject[] turrets;
	public GameObject targetPosition1;
	public GameObject targetPosition2;
	/// <summary>
	/// tankIndex and turretIndex point at the next unit to wake. currentTank is the first tank of
	/// the active pair and stays -1 until the first wave, which makes Update skip all movement.
	/// </summary>
	private int tankIndex;
	private int turretIndex;
	private int currentTank;
	private float MovementTimer;
	public int MoveTime;
	private float RotationTimer;
	public int RotateTime; 
	/// <summary>
	/// Start and end poses of the active pair: the tank1 fields belong to tanks[currentTank], the
	/// tank2 fields to tanks[currentTank+1].
	/// </summary>
	private Vector3 IPtank1;
	private Vector3 FPtank1;
	private Vector3 IPtank2;
	private Vector3 FPtank2;
	private Quaternion IRtank1;
	private Quaternion FRtank1;
	private Quaternion IRtank2;
	private Quaternion FRtank2;
	private int activateTurn;
	private bool isFirstTimeTank;
	private bool isFirstTimeTurret;



	// Use this for initialization
	void Start () {
		activateTurn = 0;
		currentTank = -1;
		tankIndex = 0;
		turretIndex = 0;
		MovementTimer = 0;
		// These assignments replace any Inspector values, so each turn and each slide lasts 5
		// seconds.
		MoveTime = 5;
		RotationTimer = 0;
		RotateTime = 5;
		isFirstTimeTank = true;
		isFirstTimeTurret = true;

		Invoke("ActivateTank", 5);

		// tanks needs at least two entries at this point; ActivateTank sets these fields again
		// whenever it wakes a pair.
		IPtank1 = tanks[tankIndex].transform.position;
		IPtank2 = tanks[tankIndex+1].transform.position;
		FPtank1 = targetPosition1.transform.position;
		FPtank2 = targetPosition2.transform.position;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (currentTank >= 0)
		{
			 
			// Turning comes first, and the early return skips both movement and the wave checks
			// until the turn is done. Example: with RotateTime 5, after 2.5 s each tank is halfway
			// between its start rotation and its facing rotation.
			if (RotationTimer < RotateTime)
			{
				RotationTimer += Time.deltaTime;
				tanks[currentTank].transform.rotation = Quaternion.Slerp(IRtank1, FRtank1, RotationTimer/RotateTime);
				
				if (currentTank + 1 < tanks.Length)
				tanks[currentTank+1].transform.rotation = Quaternion.Slerp(IRtank2, FRtank2, RotationTimer/RotateTime);
				return;
			}
			else
			{
				// Lerp clamps its factor to 1, so after MoveTime seconds the tank lands exactly on
				// FPtank1, this test fails and MovementTimer stops. The second tank reads the same
				// timer, so both tanks arrive together.
				if (tanks[currentTank].transform.position != FPtank1)
				{
					MovementTimer += Time.deltaTime;
					tanks[currentTank].transform.position = Vector3.Lerp (IPtank1, FPtank1, MovementTimer/MoveTime);
				}
				
				if (currentTank + 1 < tanks.Length && tanks[currentTank+1].transform.position != FPtank2)
				{
					tanks[currentTank+1].transform.position = Vector3.Lerp(IPtank2, FPtank2, MovementTimer/MoveTime);
				}
			}
		}
		
		// Each coroutine checks its condition before its first yield, so the checks run in every
		// frame that reaches this line. The trailing waits only keep finished coroutines open;
		// they do not space out the checks.
		StartCoroutine(ActivateTank());
		StartCoroutine(ActivateTurret());		
		StartCoroutine(ActivateBoss());
	}

	/// <summary>
	/// Wakes the next one or two tanks once the current pair is dead. isFirstTimeTank
	/// short-circuits the test, so tanks[-1] is never read on the first wave. Each woken tank gets
	/// its AI, look-at script, collider and arrow turned on, and its start pose and a rotation
	/// facing its target position are stored for Update.
	/// </summary>
	IEnumerator ActivateTank()
	{
		// On later waves both tanks of the current pair must be dead; a last wave of one tank has
		// no currentTank+1.
		if (isFirstTimeTank || (tanks[currentTank].GetComponent<HealthController>().health <= 0 &&
		                        (currentTank + 1 >= tanks.Length || tanks[currentTank+1].GetComponent<HealthController>().health <= 0)))
		{
			if (tankIndex >= tanks.Length)
				yield return new WaitForSeconds(5);
			else
			{
				tanks[tankIndex].GetComponentInChildren<AIController>().enable = true;
				tanks[tankIndex].GetComponentInChildren<LookAtScript>().enable = true;
				tanks[tankIndex].GetComponent<BoxCollider>().enabled = true;
				tanks[tankIndex].GetComponentInChildren<SceneToUIPosition>().ActiveArrow();
				
				IPtank1 = tanks[tankIndex].transform.position;
				FPtank1 = targetPosition1.transform.position;
				
				IRtank1 = tanks[tankIndex].transform.rotation;
				FRtank1 = Quaternion.LookRotation(targetPosition1.transform.position - tanks[tankIndex].transform.position, Vector3.up);
				
				currentTank = tankIndex;				
				tankIndex++;
				
				if (tankIndex < tanks.Length)
				{
					tanks[tankIndex].GetComponentInChildren<AIController>().enable = true;
					tanks[tankIndex].GetComponentInChildren<LookAtScript>().enable = true;
					tanks[tankIndex].GetComponent<BoxCollider>().enabled = true;
					tanks[tankIndex].GetComponentInChildren<SceneToUIPosition>().ActiveArrow();
					
					IPtank2 = tanks[tankIndex].transform.position;
					FPtank2 = targetPosition2.transform.position;
					
					IRtank2 = tanks[tankIndex].transform.rotation;
					FRtank2 = Quaternion.LookRotation(targetPosition2.transform.position - tanks[tankIndex].transform.position, Vector3.up);
					
					tankIndex++;
				}
				
				// Zeroing both timers makes Update turn the new pair and then drive it from the
				// start.
				MovementTimer = 0;
				RotationTimer=0;
				isFirstTimeTank = false;
				
				activateTurn++;
			}
		}
		yield return new WaitForSeconds(5);
	}


	/// <summary>
	/// Turrets wake in pairs once activateTurn reaches 2. A later wave reads the two turrets just
	/// before turretIndex. That read is reached only after a full pair was woken, because a lone
	/// last turret leaves turretIndex equal to turrets.Length, and the first branch then exits.
	/// </summary>
	IEnumerator ActivateTurret()
	{
		if (turretIndex >= turrets.Length)
			yield return new WaitForSeconds(5);
		else if (activateTurn >= 2)
		{
			if (isFirstTimeTurret || (turrets[turretIndex-2].GetComponent<HealthController>().health <= 0 && 
			                          turrets[turretIndex-1].GetComponent<HealthController>().health <= 0))
			{
				turrets[turretIndex].GetComponentInChildren<AIController>().enable = true;
				turrets[turretIndex].GetComponent<BoxCollider>().enabled = true;
				turrets[turretIndex].GetComponentInChildren<SceneToUIPosition>().ActiveArrow();
				turretIndex++;
				
				if (turretIndex < turrets.Length)
				{
					turrets[turretIndex].GetComponentInChildren<AIController>().enable = true;
					turrets[turretIndex].GetComponent<BoxCollider>().enabled = true;
					turrets[turretIndex].GetComponentInChildren<SceneToUIPosition>().ActiveArrow();
					turretIndex++;
				}

				activateTurn++;
				isFirstTimeTurret=false;
			}
		}
		yield return new WaitForSeconds(5);
	}

	/// <summary>
	/// Example: with TotalEnemies 30, the guns open at 22 kills, and only after four waves.
	/// </summary>
	IEnumerator ActivateBoss()
	{	
		// The boss opens once, when 8 or fewer enemies are left alive.
		if (activateTurn >= 4 && boss.GetComponent<HealthController>().noHit && Scorecard.GetInstance().EnemiesKilled >= Scorecard.GetInstance().TotalEnemies - 8)
		{
			// Clearing noHit makes the guard above fail, so this block runs only once.
			boss.GetComponent<HealthController>().noHit = false;
			
			for (int i=0; i<bossGuns.Length; i++)
			{
				bossGuns[i].GetComponentInChildren<AIController>().enable = true;
			}
			activateTurn++;
			yield return new WaitForSeconds(5);
		}
		yield return new WaitForSeconds(5);
	}

}
