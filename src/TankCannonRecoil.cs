/*
 * Kicks a barrel along its local z axis with LeanTween and tweens it back, optionally shaking the
 * camera.
 */
using UnityEngine;
using AssemblyCSharp;

public class TankCannonRecoil : MonoBehaviour 
{
	public Transform RecoilObject;
	public float RecoilTime = 2f;
	public float RecoilFactor = 2f;
	public float RecoilTimeThreshold = 0.5f;
	public float CameraShakeFactor = 1f;
	public bool IsCameraShakeEnabled;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	public void Recoil(float recoilTime)
	{
		if (IsCameraShakeEnabled) ((CameraShake)FindObjectOfType(typeof(CameraShake))).Shake(CameraShakeFactor);
		// The duration is capped at the threshold, so Recoil(2) with a threshold of 0.5 gives 0.5.
		RecoilTime = recoilTime < RecoilTimeThreshold ? recoilTime : RecoilTimeThreshold;
		LeanTween.moveLocal(RecoilObject.gameObject,Extensions.IncrementZ(RecoilObject.localPosition,RecoilFactor),RecoilTime).setOnComplete(RecoilBack);
	}
	
	public void RecoilBack()
	{
		// Moves back from the position already reached, by RecoilFactor over the same time.
		LeanTween.moveLocal(RecoilObject.gameObject, Extensions.IncrementZ(RecoilObject.localPosition,
																	-1f * RecoilFactor),RecoilTime);
	}

}
