// Stand-in for the 2D Toolkit (tk2d) sprite plugin (not the real plugin): sprites keep their scale,
// colour and sprite name; the sprite animator really plays clips frame by frame in LateUpdate and
// raises AnimationEventTriggered for each frame entered that carries an event string.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	string currentSprite;

	public Vector3 scale { get; set; } = new Vector3(1, 1, 1);
	public Color color { get; set; } = Color.white;

	// The name given to the last SetSprite (null before any).
	public string spriteName {
		get { return currentSprite; }
	}

	public bool SetSprite(string spriteName)
	{
		currentSprite = spriteName;
		return true;
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dButton : MonoBehaviour {
}

public class tk2dSpriteAnimationFrame {
	public string eventInfo = "";
}

public class tk2dSpriteAnimationClip {
	public string name;
	public float fps = 30;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public bool loop;

	public tk2dSpriteAnimationFrame GetFrame(int n)
	{
		return frames[n];
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip current;
	bool playing;
	float clipTime;
	int frame;		// frames entered since Play (0 = the first); the shown frame wraps when looping
	int plays;		// counts Play/Stop calls, so a handler that restarts or stops the clip ends the loop

	// Shows frame 0 of the named clip at once and raises its event there.
	public void Play(string name)
	{
		plays++;
		current = null;
		foreach (tk2dSpriteAnimationClip c in clips)
			if (c != null && c.name == name)
				current = c;
		playing = false;
		if (current == null || current.frames.Length == 0) {
			Debug.LogError("tk2dSpriteAnimator: no clip named " + name);
			return;
		}
		playing = true;
		clipTime = 0;
		frame = 0;
		Raise(current, 0);
	}

	public void StopAndResetFrame()
	{
		plays++;
		playing = false;
		clipTime = 0;
		frame = 0;
	}

	public void UpdateAnimation(float deltaTime)
	{
		if (!playing || current.fps <= 0)
			return;
		tk2dSpriteAnimationClip clip = current;
		int play = plays;
		clipTime += deltaTime;
		int target = (int)(clipTime * clip.fps + 1e-3f);	// the small margin keeps float sums of dt on the frame boundary
		while (frame < target) {
			frame++;
			if (!clip.loop && frame >= clip.frames.Length) {
				frame = clip.frames.Length - 1;
				playing = false;
				return;
			}
			Raise(clip, frame % clip.frames.Length);
			if (plays != play)
				return;
		}
	}

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	void Raise(tk2dSpriteAnimationClip clip, int index)
	{
		if (AnimationEventTriggered != null && !string.IsNullOrEmpty(clip.frames[index].eventInfo))
			AnimationEventTriggered(this, clip, index);
	}
}
