// Stand-in for the engine services: Time, Application, Debug/LogType, Screen, Input (no input), Camera,
// Canvas, renderers, audio and animation components (they only hold their values), AsyncOperation, WWW
// (no network: it ends at once with an error), RectTransformUtility and the inspector attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static float unscaledTime;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        /// <summary>Unscaled game time since the start (the frames are the device's clock here).</summary>
        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
            Application.Raise(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (Application.Listened) Application.Raise(text, Environment.StackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static event LogCallback logMessageReceived;

        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        /// <summary>The last URL OpenURL was given (nothing is opened).</summary>
        public static string lastOpenedURL { get; internal set; }

        public static string version
        {
            // Fixed in this stub; Unity returns the version set in the player settings.
            get { return "1.0.0"; }
        }

        /// <summary>$DORRIMEX_DATA_PATH, else ./PersistentData; created on access.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DORRIMEX_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
        }

        /// <summary>There is no advertising id here: the callback answers with none.</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            delegateMethod("", false, "no advertising identifier");
            return false;
        }

        internal static bool Listened
        {
            get { return logMessageReceived != null; }
        }

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults that can be set in this stub; in Unity, width and height are
        /// read-only and give the current window size.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>No input device: no button is held, the pointer rests at the origin.</summary>
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }

    /// <summary>A camera without projection: screen and world points are the same.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The enabled camera on a live object, first found; null when there is none.</summary>
        public static Camera main
        {
            get
            {
                // No tag is checked here; Unity's Camera.main returns the first enabled camera
                // tagged MainCamera.
                foreach (GameObject go in GameObject.all)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && go.activeInHierarchy && c.enabled) return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    [Flags]
    public enum AdditionalCanvasShaderChannels
    {
        None = 0,
        TexCoord1 = 1,
        TexCoord2 = 2,
        TexCoord3 = 4,
        Normal = 8,
        Tangent = 16
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public int sortingLayerID;
        public bool overrideSorting;
        public AdditionalCanvasShaderChannels additionalShaderChannels;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
        public int sortingOrder;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Holds the clip and volume; plays nothing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>Holds the state asked for (the playing state and parameters); animates nothing.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        [NonSerialized] readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

        /// <summary>The last state Play was given.</summary>
        public string playing { get; private set; }

        public void Play(string stateName)
        {
            playing = stateName;
        }

        public void Play(string stateName, int layer)
        {
            playing = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playing = stateName;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone
        {
            // Always done in this stub; Unity reports progress while the operation loads and sets
            // isDone only at the end.
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }
    }

    /// <summary>No network here: the request ends at once with an error and never contacts the URL.</summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
        }

        public bool isDone
        {
            get { return true; }
        }

        public string error
        {
            // A fixed error text, whatever URL was given.
            get { return "Cannot connect to destination host"; }
        }

        public string text
        {
            get { return ""; }
        }

        public void Dispose()
        {
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The point lies inside the rect: its position plus or minus half its sizeDelta (no pivot or scale).</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector3 p = rect.position;
            Vector2 half = rect.sizeDelta * 0.5f;
            return screenPoint.x >= p.x - half.x && screenPoint.x <= p.x + half.x
                && screenPoint.y >= p.y - half.y && screenPoint.y <= p.y + half.y;
        }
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
    public sealed class MultilineAttribute : Attribute
    {
        public MultilineAttribute()
        {
        }

        public MultilineAttribute(int lines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute()
        {
        }

        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }
}
