// Stand-in for Unity's small engine types (UnityEngine): Time, Debug, Input, Application, Screen, attributes, enums, GUI, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static readonly List<string> lines = new List<string>();
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static bool echo;

        static void Add(string line)
        {
            lines.Add(line);
            if (echo)
                Console.WriteLine(line);
        }

        static string Text(object message) => message is null ? "Null" : message.ToString();

        public static void Log(object message) => Add(Text(message));
        public static void LogWarning(object message) => Add("Warning: " + Text(message));
        public static void LogError(object message) => Add("Error: " + Text(message));
        /// <summary>
        /// The context is ignored here; in Unity it ties the message to that object in the Editor.
        /// </summary>
        public static void LogError(object message, Object context) => Add("Error: " + Text(message));

        public static void LogException(Exception exception)
        {
            exceptions.Add(exception);
            Add("Error: " + exception);
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] down = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // Test/player setter: a Down or Up lasts for the next Step.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button])
                down[button] = true;
            held[button] = pressed;
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame()
        {
            Array.Clear(down);
            keysDown.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            Array.Clear(held);
            mousePosition = Vector3.zero;
        }
    }

    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Chinese, English, Japanese, Korean, ChineseSimplified, ChineseTraditional
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }

    public static class SceneBuilders
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();

        public static void Register(string sceneName, Func<GameObject> build) => builders[sceneName] = build;
        internal static bool TryGet(string name, out Func<GameObject> build) => builders.TryGetValue(name, out build);
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");

        /// <summary>
        /// Fixed at true here, whereas Unity's is false in the Editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string bundleIdentifier { get; } = "com.example.game";
        public static NetworkReachability internetReachability { get; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string lastOpenedUrl { get; set; }
        public static bool quitCalled { get; set; }

        public static string persistentDataPath
        {
            get { return dataPath; }
            set
            {
                dataPath = value;
                PlayerPrefs.DropCache();
            }
        }

        /// <summary>
        /// Only records the URL here; Unity opens it in the browser or a matching app.
        /// </summary>
        public static void OpenURL(string url) => lastOpenedUrl = url;

        /// <summary>
        /// After the broadcast the program keeps running and only quitCalled records the quit,
        /// whereas a Unity player exits.
        /// </summary>
        public static void Quit()
        {
            PlayerLoop.Broadcast("OnApplicationQuit");
            quitCalled = true;
        }

        public static void LoadLevelAdditive(string name)
        {
            if (!SceneBuilders.TryGet(name, out Func<GameObject> build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
    }

    public static class Screen
    {
        public static int width { get; } = 720;
        public static int height { get; } = 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Caching
    {
        public static bool ready => true;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string name) => name == "" ? -1 : Array.IndexOf(names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped here, whereas Unity's RangeAttribute keeps them for the
        /// Inspector's slider.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUILayout
    {
        /// <summary>
        /// Nothing is drawn here: Button never reports a click and HorizontalSlider returns the
        /// value unchanged, unlike Unity, where both follow user input.
        /// </summary>
        public static bool Button(string text) => false;
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => value;

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        public static void Space(float pixels)
        {
        }

        public static GUILayoutOption Width(float width) => new GUILayoutOption();
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className) => this.className = className;

        /// <summary>
        /// Only records the call as text here; Unity's AndroidJavaObject creates a Java object and
        /// invokes the method through JNI.
        /// </summary>
        public void Call(string methodName, params object[] args) => calls.Add(className + "." + methodName + "(" + string.Join(",", args) + ")");

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    // Three game files import UnityEngine.UI without using any of its types; this keeps the namespace present.
    internal static class UINamespace
    {
    }
}
