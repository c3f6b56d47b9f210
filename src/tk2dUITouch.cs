using UnityEngine;

public struct tk2dUITouch 
{
	// Fake finger index. This is to keep all of this backwards compatible with mouse input
	public const int MOUSE_POINTER_FINGER_ID = 9999;

	/// <summary>
	/// Chaining to this() is required because a struct's auto-properties must be initialised before
	/// their setters can run.
	/// </summary>
	public tk2dUITouch(TouchPhase phase, int fingerID, Vector2 position, Vector2 deltaPosition, float deltaTime) : this() {
		this.phase = phase;
		fingerId = fingerID;
		this.position = position;
		this.deltaPosition = deltaPosition;
		this.deltaTime = deltaTime;
	}

	// Helper function to translate touch to tk2dUITouch
	public tk2dUITouch(Touch touch) : this() {
		this.phase = touch.phase;
		this.fingerId = touch.fingerId;
		this.position = touch.position;
		this.deltaPosition = touch.deltaPosition;
		this.deltaTime = touch.deltaTime;
	}

	public TouchPhase phase { get; private set; }
	public int fingerId { get; private set; }
	public Vector2 position { get; private set; }
	public Vector2 deltaPosition { get; private set; }
	public float deltaTime { get; private set; }

	public override string ToString () {
		// Gives phase, finger, position, delta and time, separated by commas in that order.
		return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
	}
}
