// Stand-in for the Unity engine (Time, Input, Screen, PlayerPrefs, SceneManager, Debug, Application,
// Handheld, the Android bridge): not Unity's code, only the members these scripts call. Device and OS
// calls print what was asked and do nothing else.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame's time scaled by timeScale.
        /// </summary>
        public static float deltaTime { get { return Engine.deltaTime; } }

        public static float timeScale = 1.0f;
    }

    /// <summary>
    /// Fed by the host: it moves the pointer and presses and releases the buttons.
    /// </summary>
    public static class Input
    {
        private static readonly bool[] held = new bool[3];
        private static readonly bool[] pressed = new bool[3];

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// True only in the frame of the press.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return pressed[button]; }

        public static bool GetMouseButton(int button) { return held[button]; }

        public static void Press(int button)
        {
            held[button] = true;
            pressed[button] = true;
        }

        public static void Release(int button) { held[button] = false; }

        internal static void EndFrame() { Array.Clear(pressed, 0, pressed.Length); }

        internal static void Reset()
        {
            Array.Clear(held, 0, held.Length);
            EndFrame();
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>
    /// Kept in memory for as long as the process lives.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            floats.Remove(key);
            ints[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0.0f)
        {
            float value;
            return floats.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            ints.Remove(key);
            floats[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public enum FullScreenMovieControlMode { Hidden = 3 }

    public enum FullScreenMovieScalingMode { AspectFit = 1 }

    public static class Handheld
    {
        /// <summary>
        /// There is no screen here: the movie ends at once.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("PlayFullScreenMovie: " + path);
            return true;
        }
    }

    /// <summary>
    /// A Java object on the stand-in device: the UnityPlayer class, its current activity and that
    /// activity's package manager, which knows the packages listed in <see cref="InstalledPackages"/>.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// The packages installed on the device; the host fills it.
        /// </summary>
        public static readonly List<string> InstalledPackages = new List<string>();

        private readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Console.WriteLine("Android: " + className + "." + fieldName);
            object value = className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : null;
            return (FieldType)value;
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            object value = null;
            if (className == "android.app.Activity" && methodName == "getPackageManager")
            {
                value = new AndroidJavaObject("android.content.pm.PackageManager");
            }
            else if (className == "android.content.pm.PackageManager" && methodName == "getLaunchIntentForPackage" && InstalledPackages.Contains((string)args[0]))
            {
                value = new AndroidJavaObject("android.content.Intent");
            }
            return (ReturnType)value;
        }

        /// <summary>
        /// The stand-in holds no reference on a device, so there is nothing to release.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly int m_BuildIndex;

        internal Scene(int buildIndex) { m_BuildIndex = buildIndex; }

        public int buildIndex { get { return m_BuildIndex; } }
    }

    /// <summary>
    /// A load takes effect at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }

        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction { }
}
