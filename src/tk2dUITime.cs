using UnityEngine;
public static class tk2dUITime {
	
	private static double lastRealTime = 0;
	private static float _deltaTime = 1.0f / 60.0f;
	public static float deltaTime {
		get { return _deltaTime; }
	}
	// This does sacrifice guaranteed framerate independent behaviour (if timeScale != 1)
	// However, if that's what's required, Time.timeScale is the correct thing to use.
	public static void Init() {
		lastRealTime = Time.realtimeSinceStartup;
		_deltaTime = Time.maximumDeltaTime;
	}
	public static void Update() {
		// Time.realtimeSinceStartup is the correct thing to use
		// Time.time is calculated as sum of deltaTime * timeScale, this drifts
		float realTime = Time.realtimeSinceStartup;
		// When time is almost stopped, use real elapsed time instead, capped at 1/15 s so a long
		// stall never yields one huge step.
		if (Time.timeScale < 0.001f) {
			_deltaTime = Mathf.Min( 1.0f / 15.0f, (float)(realTime - lastRealTime) );
		}
		else {
			// Dividing by timeScale undoes slow-down: 0.008 s at scale 0.5 gives 0.016 s.
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = realTime;
	}
}
