// Stand-in for the Unity engine: time, input, cursor, application, scenes and resources. The host
// sets the input (buttons, axes, mouse, joysticks) before each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // The frame's seconds times timeScale.
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.clock;
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
        static HashSet<int> mouse = new HashSet<int>(), mouseBefore = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string[] joysticks = new string[0];

        public static Vector3 mousePosition { get; set; }

        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        public static bool GetMouseButtonUp(int button) => mouseBefore.Contains(button) && !mouse.Contains(button);
        public static string[] GetJoystickNames() => joysticks;

        // An axis the host has not set reads 1 while the button of the same name is held, as keys do.
        public static float GetAxis(string axisName) =>
            axes.TryGetValue(axisName, out float value) ? value : GetButton(axisName) ? 1 : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        public static void SetButton(string buttonName, bool down)
        {
            if (down) held.Add(buttonName); else held.Remove(buttonName);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetMouseButton(int button, bool down)
        {
            if (down) mouse.Add(button); else mouse.Remove(button);
        }

        public static void SetJoystickNames(params string[] names) => joysticks = names;

        internal static void EndFrame()
        {
            heldBefore = new HashSet<string>(held);
            mouseBefore = new HashSet<int>(mouse);
        }

        internal static void Reset()
        {
            held.Clear(); heldBefore.Clear(); mouse.Clear(); mouseBefore.Clear(); axes.Clear();
            joysticks = new string[0];
            mousePosition = new Vector3(0, 0, 0);
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.Prefab(path);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // Loads at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
