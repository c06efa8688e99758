/*
 * Plays a one-shot hit animation when the object starts, using a laser or a normal clip, with a
 * smaller, rotated normal hit on sea levels. Frame events in the clip either hide this object's
 * renderer or hand the object to Recycle at the end.
 */
using System;
using UnityEngine;

public class HitAnimationHandler : MonoBehaviour
{
    private tk2dSpriteAnimator hitAnimation;

    public bool isLaserHit = false;

    void Start()
    {
        hitAnimation = GetComponent<tk2dSpriteAnimator>();
        // Rewinds the animator so the hit always plays from its first frame.
        hitAnimation.StopAndResetFrame();

		float scaleFactorForRow = 1.0f;

		if (Constant.IsSeaLevel) {
			// On sea levels the normal hit ends at 0.25 × 0.08 = 0.02 scale on x and y and is
			// turned 90 degrees about x.
			scaleFactorForRow = 0.08f;
			transform.localRotation = Quaternion.Euler (Vector3.right * 90);
		}

        // Laser hits keep their authored scale; only the sea-level rotation applies to them.
        if (isLaserHit)
            hitAnimation.Play("HitLazer");
        else
        {
            hitAnimation.Play("Hit");
            transform.localScale = new Vector3(0.25f * scaleFactorForRow, 0.25f * scaleFactorForRow, 1f);
        }

        hitAnimation.AnimationEventTriggered = HandleAnimationEvent;
    }

    void HandleAnimationEvent(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNo)
    {
        tk2dSpriteAnimationFrame clipFrame = clip.GetFrame(frameNo);
        // Event names are matched exactly, and other event names are ignored.
        if (clipFrame.eventInfo.Equals("DisbleRenderOfParent"))
        {
            renderer.enabled = false;
        }
        else if (clipFrame.eventInfo.Equals("AnimationEnded"))
        {
            this.Recycle();
        }
    }
}
