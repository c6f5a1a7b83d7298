// Stand-in for UnityEngine's services: coroutines and yield instructions, Time, Application, Screen, PlayerPrefs,
// Debug, Resources, Input, Camera and the serialization attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _wait;
        internal float _resumeAt;
        internal int _yieldFrame;
        internal bool _done;
        internal string _invokeName;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float _waitUntil = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (_waitUntil < 0f)
                {
                    _waitUntil = Time.realtimeSinceStartup + waitTime;
                }
                bool wait = Time.realtimeSinceStartup < _waitUntil;
                if (!wait)
                {
                    _waitUntil = -1f;
                }
                return wait;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitUntil(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => !_predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> _predicate;

        public WaitWhile(Func<bool> predicate)
        {
            _predicate = predicate;
        }

        public override bool keepWaiting => _predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// progress jumps from 0 to 1 here with no values in between, unlike Unity, which reports
        /// intermediate progress while loading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }

    /// <summary>A simulated clock: each frame advances it by 1/60 s (scaled time by timeScale).</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad => time - _levelLoadTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        /// <summary>
        /// In this stub smoothDeltaTime is simply the last deltaTime; Unity smooths it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        private static float _levelLoadTime;

        /// <summary>
        /// Time advances only by the frame time the host passes in, and deltaTime is never clamped
        /// to maximumDeltaTime, unlike Unity, which clamps it.
        /// </summary>
        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            unscaledTime += frameTime;
            // realtimeSinceStartup follows the simulated frames here, not the wall clock as in
            // Unity, so WaitForSecondsRealtime waits simulated seconds.
            realtimeSinceStartup += frameTime;
            deltaTime = frameTime * timeScale;
            time += deltaTime;
        }

        internal static void OnLevelLoaded()
        {
            _levelLoadTime = time;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>The running player: an Android phone whose folders the host sets (Engine.Configure).</summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string dataPath { get; internal set; } = ".";
        public static string streamingAssetsPath { get; internal set; } = "StreamingAssets";
        public static string persistentDataPath { get; internal set; } = ".";
        public static string temporaryCachePath { get; internal set; } = ".";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// The version is read from the Config/Version text resource, or "0.0.0" when that file is
        /// missing, unlike Unity, which returns the version set in the player build.
        /// </summary>
        public static string version => Versioned();
        public static string identifier => "net.example.game";
        /// <summary>
        /// Reachability is fixed to the local network in this stub, whatever the host's connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>The URLs the game asked to open, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        private static string Versioned()
        {
            var text = Resources.Load<TextAsset>("Config/Version");
            return text != null ? text.text.Trim() : "0.0.0";
        }

        public static void OpenURL(string url)
        {
            // The URL is only recorded and logged here; Unity hands it to the system to open.
            OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.Quit();
        }

        /// <summary>An exception in a log handler is written to standard error, not logged again.</summary>
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            try
            {
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[Exception in log handler] " + e);
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel => "Host " + Environment.OSVersion.Platform;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    /// <summary>A portrait phone screen of 1080 x 1920 pixels.</summary>
    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        /// <summary>
        /// The safe area is always the whole screen here, unlike Unity on devices with notches or
        /// rounded corners.
        /// </summary>
        public static Rect safeArea => new Rect(0f, 0f, width, height);
    }

    /// <summary>Key-value preferences kept in memory and written to PlayerPrefs.json in the save folder on Save().</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values;

        /// <summary>
        /// Preferences live in a JSON file under persistentDataPath and reach disk only through
        /// Save; Unity also writes them when the application quits.
        /// </summary>
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        var data = LitJson.JsonMapper.ToObject(File.ReadAllText(FilePath));
                        foreach (var key in data.Keys)
                        {
                            var v = data[key];
                            _values[key] = v.IsInt ? (object)(int)v : v.IsDouble ? (object)(float)(double)v : v.IsLong ? (object)(int)(long)v : (string)v;
                        }
                    }
                }
                return _values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out var v) ? v is float f ? f : v is int i ? i : defaultValue : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            if (_values == null)
            {
                return;
            }
            var writer = new LitJson.JsonWriter();
            writer.WriteObjectStart();
            foreach (var pair in _values)
            {
                writer.WritePropertyName(pair.Key);
                switch (pair.Value)
                {
                    case int i: writer.Write(i); break;
                    case float f: writer.Write((double)f); break;
                    default: writer.Write((string)pair.Value); break;
                }
            }
            writer.WriteObjectEnd();
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, writer.ToString());
        }

        /// <summary>Forgets the values held in memory, so the next read loads the file again (a new process).</summary>
        internal static void Unload()
        {
            _values = null;
        }
    }

    /// <summary>Writes to standard output and raises Application.logMessageReceived.</summary>
    public static class Debug
    {
        /// <summary>
        /// Always true in this stub; Unity gives false in a release build.
        /// </summary>
        public static bool isDebugBuild => true;

        private static void Write(LogType type, string message, string stackTrace)
        {
            Console.WriteLine("[" + type + "] " + message + (type == LogType.Exception ? "\n" + stackTrace : string.Empty));
            Application.RaiseLog(message, stackTrace, type);
        }

        public static void Log(object message) { Write(LogType.Log, message?.ToString() ?? "Null", string.Empty); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message?.ToString() ?? "Null", string.Empty); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message?.ToString() ?? "Null", Environment.StackTrace); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition)
        {
            if (!condition) { Write(LogType.Assert, "Assertion failed", Environment.StackTrace); }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition) { Write(LogType.Assert, message?.ToString() ?? "Assertion failed", Environment.StackTrace); }
        }

        /// <summary>
        /// The Draw methods do nothing in this stub; Unity draws these lines in the editor's Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; internal set; }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty);

        public override string ToString() => text;
    }

    /// <summary>
    /// Reads src/Resources (copied beside the program): a path names a file without its extension. A TextAsset
    /// gets the file's text; any other type is read from JSON with LitJson. Unity object references inside JSON
    /// ({"name": "X"}) become one shared blank asset per type and name. Loaded assets are cached by path.
    /// </summary>
    public static class Resources
    {
        internal static string RootPath = "Resources";
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> _namedAssets = new Dictionary<string, Object>();

        private static string FindFile(string path)
        {
            var full = Path.Combine(RootPath, path.Replace('\\', '/'));
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            var fileName = Path.GetFileName(full);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == fileName);
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>
        /// Without a type, the file is always returned as a TextAsset here, since ReadAsset treats
        /// Object like TextAsset; Unity returns the asset's real type.
        /// </summary>
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = FindFile(path);
            if (file == null)
            {
                return null;
            }
            return LoadFile(file, systemTypeInstance);
        }

        private static Object LoadFile(string file, Type type)
        {
            var key = file + "|" + type.FullName;
            if (_cache.TryGetValue(key, out var cached))
            {
                return cached;
            }
            Object asset = ReadAsset(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file), type);
            _cache[key] = asset;
            return asset;
        }

        /// <summary>Builds an asset of the given type from a text file's content (also used for asset bundles).</summary>
        public static Object ReadAsset(string text, string name, Type type)
        {
            Object asset;
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                asset = new TextAsset(text);
            }
            else
            {
                asset = (Object)LitJson.JsonMapper.ToObject(text, type);
                ShareNamedAssets(asset, 0);
                Engine.SendMessageToObject(asset, "OnEnable");
            }
            asset.name = name;
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(RootPath, path.Replace('\\', '/'));
            if (!Directory.Exists(dir))
            {
                return new T[0];
            }
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => LoadFile(f, typeof(T))).OfType<T>().ToArray();
        }

        /// <summary>
        /// Completes at once and frees nothing, unlike Unity, which unloads unreferenced assets in
        /// the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        /// <summary>
        /// Does nothing here; Unity frees the asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        /// <summary>The one blank asset of a type and name: the same font or material wherever JSON names it.</summary>
        public static Object NamedAsset(Type type, string name)
        {
            var key = type.FullName + "|" + name;
            if (!_namedAssets.TryGetValue(key, out var asset))
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                _namedAssets[key] = asset;
            }
            return asset;
        }

        /// <summary>
        /// A nested asset reference becomes the one shared asset of its type and name; the first nested
        /// ScriptableObject of a name read with data stays that shared asset.
        /// </summary>
        private static object Shared(object value)
        {
            if (!(value is Object o) || value is Component || o.name.Length == 0)
            {
                return value;
            }
            var key = o.GetType().FullName + "|" + o.name;
            if (_namedAssets.TryGetValue(key, out var shared))
            {
                return shared;
            }
            _namedAssets[key] = o;
            return o;
        }

        private static void ShareNamedAssets(object target, int depth)
        {
            if (target == null || depth > 8)
            {
                return;
            }
            foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var value = f.GetValue(target);
                if (value is Object)
                {
                    f.SetValue(target, Shared(value));
                }
                else if (value is IList list && !(value is Array))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] is Object)
                        {
                            list[i] = Shared(list[i]);
                        }
                        else if (list[i] != null && !list[i].GetType().IsPrimitive && !(list[i] is string))
                        {
                            ShareNamedAssets(list[i], depth + 1);
                        }
                    }
                }
                else if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().Namespace?.StartsWith("System") != true)
                {
                    ShareNamedAssets(value, depth + 1);
                }
            }
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Mouse0 = 323
    }

    /// <summary>One pointer (mouse button 0 / one finger) and the keys, fed by the host.</summary>
    public static class Input
    {
        private static bool _pointerDown;
        private static bool _pointerDownThisFrame;
        private static bool _pointerUpThisFrame;
        private static Vector2 _pointerPosition;
        private static Vector2 _pointerDelta;
        private static readonly HashSet<KeyCode> _keysDownThisFrame = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; }
        public static bool touchSupported => true;
        public static Vector3 mousePosition => new Vector3(_pointerPosition.x, _pointerPosition.y, 0f);

        /// <summary>
        /// At most one touch exists here, for the single simulated pointer; Unity reports every
        /// finger.
        /// </summary>
        public static int touchCount => _pointerDown || _pointerUpThisFrame ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            TouchPhase phase = _pointerDownThisFrame ? TouchPhase.Began
                : _pointerUpThisFrame ? TouchPhase.Ended
                : _pointerDelta.sqrMagnitude > 0f ? TouchPhase.Moved : TouchPhase.Stationary;
            // tapCount is always 1 here, and fingerId always 0.
            return new Touch { fingerId = 0, position = _pointerPosition, deltaPosition = _pointerDelta, phase = phase, tapCount = 1 };
        }

        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };

        /// <summary>
        /// Only button 0 is simulated; other buttons always read false.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && _pointerDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && _pointerDownThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && _pointerUpThisFrame;
        public static bool GetKeyDown(KeyCode key) => _keysDownThisFrame.Contains(key);
        /// <summary>
        /// GetKeyUp and GetKey give the same answer as GetKeyDown, true only in the frame
        /// SimulateKey ran, unlike Unity, where GetKey holds while the key is down and GetKeyUp
        /// marks its release.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => _keysDownThisFrame.Contains(key);
        public static bool GetKey(KeyCode key) => _keysDownThisFrame.Contains(key);

        /// <summary>Host input: the pointer goes down, moves (still down) or goes up at a screen position.</summary>
        public static void SimulatePointer(bool down, Vector2 screenPosition)
        {
            _pointerDelta = screenPosition - _pointerPosition;
            if (down && !_pointerDown)
            {
                _pointerDownThisFrame = true;
                _pointerDelta = Vector2.zero;
            }
            if (!down && _pointerDown)
            {
                _pointerUpThisFrame = true;
            }
            _pointerDown = down;
            _pointerPosition = screenPosition;
        }

        /// <summary>Host input: a key is pressed for one frame.</summary>
        public static void SimulateKey(KeyCode key)
        {
            _keysDownThisFrame.Add(key);
        }

        internal static void EndFrame()
        {
            _pointerDownThisFrame = false;
            _pointerUpThisFrame = false;
            _pointerDelta = Vector2.zero;
            _keysDownThisFrame.Clear();
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    /// <summary>An orthographic camera: screen and world points convert through its position and size.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float fieldOfView { get; set; } = 60f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Falls back to any enabled camera when none is tagged MainCamera, unlike Unity, which
        /// then returns null.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderBy(c => c.CompareTag("MainCamera") ? 0 : 1).FirstOrDefault();

        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();

        /// <summary>
        /// Orthographic math is always used, ignoring the orthographic flag, fieldOfView, rect and
        /// rotation; with the camera at (0,0) and size 5 on the default 1080 x 1920 screen, the
        /// centre (540,960) maps to (0,0).
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            float x = camera.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
            float y = camera.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
            return new Vector3(x, y, camera.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            float x = ((position.x - camera.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width;
            float y = ((position.y - camera.y) / (2f * orthographicSize) + 0.5f) * Screen.height;
            // z here is the plain difference of z values, not Unity's distance along the camera's
            // view direction.
            return new Vector3(x, y, position.z - camera.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MinAttribute : Attribute
    {
        public MinAttribute(float min) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute() { }
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute
    {
        public MultilineAttribute() { }
        public MultilineAttribute(int lines) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteAlways : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
