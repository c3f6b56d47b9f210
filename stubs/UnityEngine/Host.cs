// Stand-in for Unity's engine loop (no Unity counterpart in the API): the host program and the tests
// drive frames, time and input through this class.
namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 30f;

        // Set by Application.Quit, after OnApplicationQuit has been called on every MonoBehaviour.
        public static bool QuitRequested;

        // Drops every object and scheduled thing; time back to 0, timeScale 1, no input, Random
        // seeded anew.
        public static void Reset()
        {
            Scene.Clear();
            Resources.ClearCache();
            Application.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Forget();
            AudioSource.played.Clear();
            Random.seed = new System.Random().Next();
            QuitRequested = false;
        }

        // As Application.LoadLevel, but the scene is loaded (and awake) on return.
        public static void LoadFirstScene(string name) { Loader.LoadScene(name); }

        // One frame: time advances, then Start/Update/coroutines, end-of-frame Destroy and level load.
        public static void Step()
        {
            Time.Advance(FrameTime);
            Input.NextFrame();
            Scene.Frame();
            Application.EndOfFrame();
        }

        // Frames for that much unscaled time, stopping early if the game quits.
        public static void Run(float seconds)
        {
            int frames = (int)System.Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step();
            }
        }

        // GetKeyDown/GetKey are true during the next Step, GetKeyUp in the one after.
        public static void PressKey(KeyCode key) { Input.pending.Add(key); }

        // The touches Input reports during the next Step.
        public static void SetTouches(params Touch[] touches) { Input.pendingTouches = touches; }
    }
}
