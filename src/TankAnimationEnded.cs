/*
 * Plays a one-time boss tank destruction sequence when AnimationEnded is called, then sends the
 * player to the win screen. A coroutine stops the boss manager's coroutines and explodes each
 * animator's object in turn, pausing one second after each. It then wrecks and smokes the tank,
 * disables its EnemyScript, and drives the player upward until 1000 units from where it started
 * before reporting rewards.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class TankAnimationEnded : MonoBehaviour 
{
	public Animator[] _Animator;
	public GameObject[] ObjectsToDisable;
	public GameObject[] ObjectsToWreck;
	UIManager _UIManager;
	/// <summary>
	/// Set on the first run, so any later AnimationEnded call starts a coroutine that does nothing.
	/// </summary>
	bool HasPlayedAnimation = false;
	void Start()
	{
		_UIManager = FindObjectOfType(typeof(UIManager)) as UIManager;
	}
	
	void Update()
	{
		
	}
	public void AnimationEnded()
	{
		StartCoroutine(DestroyAnimation());
	}
	public GameObject DestructionSmoke;
	IEnumerator DestroyAnimation()
	{
		if(!HasPlayedAnimation)
		{
			HasPlayedAnimation = true;
			BossTankManager manager = (BossTankManager) FindObjectOfType(typeof(BossTankManager));
			manager.StopAllCoroutines();
			foreach(var animators in _Animator)
			{
				BombScript bomb = gameObject.GetComponent<BombScript>();
				GameObject BombObject = (GameObject)Instantiate(bomb.particleBoom);
				BombObject.transform.position = animators.gameObject.transform.position;
				BombObject.transform.parent = gameObject.transform;
				BombObject.transform.Translate(bomb.posOffset);
				((CameraShake) FindObjectOfType(typeof(CameraShake))).Shake(1f);
				animators.gameObject.SetActive(true);
				yield return new WaitForSeconds(1f);
				// Runs after every one-second pause, so these objects go off right after the first
				// explosion.
				foreach(var obj in ObjectsToDisable)
				{
					obj.SetActive(false);
				}
			}
			foreach(var obj in ObjectsToWreck)
			{
				obj.renderer.material.color = Color.gray;
			}
			DestructionSmoke.SetActive(true);
			transform.GetComponent<EnemyScript>().enabled = false;
			PlayerEntity player = FindObjectOfType<PlayerEntity>() as PlayerEntity;
			Vector3 pos = player.transform.position;
			float finishWalkDistance = 1000f;
			float speed         = 100f;

			while (Vector3.Distance(pos, player.transform.position) < finishWalkDistance)
			{
				// speed grows by 20 each frame before it is used, so the player moves at 120, then
				// 140, then 160 units per second and so on.
				player.transform.Translate(player.transform.up * (speed += 20f) * Time.deltaTime, Space.World);
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForSeconds(1f);
        	_UIManager.GotoFailComplete(RewardSystem.GetInstance().GetMissionScore(true), 0, 0, 0, RewardSystem.GetInstance().GetXPReward(true), RewardSystem.GetInstance().GetGoldReward(true), RewardSystem.GetInstance().GetCashReward(true), FailCompleteUIManager.WinFailContext.WIN);
		}
	}
}
