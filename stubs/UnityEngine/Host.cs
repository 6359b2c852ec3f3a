// The host's handle on the engine stand-in: calls Unity itself does not have, used by the example
// and the tests to run frames, set the input and the network, and reset everything.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        // Each Debug line, with its level.
        public static event Action<LogType, string> Logged;
        internal static void Log(LogType type, string message) { Logged?.Invoke(type, message); }

        public static void Frame(float dt = FrameTime) { Loop.Frame(dt); }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
        }

        public static void SetMouse(Vector3 position, bool pressed = false)
        {
            Input.mousePosition = position;
            Input.buttons[0] = pressed;
        }

        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
        public static void SetKey(KeyCode key, bool pressed) { if (pressed) Input.keys.Add(key); else Input.keys.Remove(key); }
        public static void SetOrientation(DeviceOrientation orientation) { Input.deviceOrientation = orientation; }
        public static void SetReachability(NetworkReachability reachability) { Application.internetReachability = reachability; }

        public static void EnterGUI(Rect position, object value) { GUI.Entered[position] = value; }
        public static IEnumerable<(string control, Rect position, object content)> Drawn { get { return GUI.Drawn.ToArray(); } }

        // Sends a message to every component of the object, as physics or the event system would.
        public static void Send(GameObject target, string message, object argument = null) { target.SendMessage(message, argument); }

        public static IEnumerable<GameObject> Objects { get { return Loop.Objects.ToArray(); } }

        // Forgets every object, asset, coroutine and input, and keeps saves in the given folder.
        public static void Reset(string dataPath)
        {
            Loop.Clear();
            Assets.Cache.Clear();
            Time.Reset();
            SceneManager.Reset();
            Input.keys.Clear(); Input.previousKeys.Clear(); Input.axes.Clear();
            Array.Clear(Input.buttons); Array.Clear(Input.previous);
            Input.mousePosition = Vector3.zero;
            Input.deviceOrientation = DeviceOrientation.Unknown;
            Physics2D.gravity = new Vector2(0, -9.81f);
            Application.persistentDataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.Quitted = false;
            Application.OpenedURL = null;
            I2.Loc.LocalizationManager.Reset();
            ADBMobileController.Reset();
            App.Models.AdMob.Reset();
            Social.Reset();
        }
    }
}
