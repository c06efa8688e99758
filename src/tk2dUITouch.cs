/*
 * Immutable touch record holding phase, finger id, position, movement and elapsed time, built from
 * raw values or from a Unity Touch.
 */
using UnityEngine;

public struct tk2dUITouch
{
	public const int MOUSE_POINTER_FINGER_ID = 9999;
	
	public tk2dUITouch(TouchPhase phase, int fingerID, Vector2 position, Vector2 deltaPosition, float deltaTime)
	{
		this.phase = phase;
		this.fingerId = fingerID;
		this.position = position;
		this.deltaPosition = deltaPosition;
		this.deltaTime = deltaTime;
	}
	
	public tk2dUITouch(Touch touch)
	{
		this.phase = touch.phase;
		this.fingerId = touch.fingerId;
		this.position = touch.position;
		this.deltaPosition = touch.deltaPosition;
		this.deltaTime = touch.deltaTime;
	}

	/// <summary>
	/// The setters are private, so values are fixed after construction.
	/// </summary>
	public TouchPhase phase { get; private set; }
	public int fingerId { get; private set; }
	public Vector2 position { get; private set; }
	public Vector2 deltaPosition { get; private set; }
	public float deltaTime { get; private set; }
	
	public override string ToString ()
	{
		// Gives phase, finger id, position, delta and time, joined by commas.
		return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
