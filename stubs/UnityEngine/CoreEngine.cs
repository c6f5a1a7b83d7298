// Stand-in for Unity's player loop: object registry, MonoBehaviour life cycle, coroutines, destroy, Instantiate.
// The host drives it (Engine.Frame); the game never calls it directly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame moves the clock on by exactly this step, whatever the wall time, whereas
        /// Unity's frame time changes with the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        private static readonly List<GameObject> _gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _startQueue = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> _methodCache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        private static int _idleFrames;

        /// <summary>Raised each fixed step after FixedUpdate, with the step length (the 2D physics hooks in here).</summary>
        public static event Action<float> PhysicsStep;

        /// <summary>Raised once a frame after Update, for stand-ins that advance with time (tweens, animations).</summary>
        public static event Action FrameUpdate;

        /// <summary>Each returns true while it still has timed work to do (an active tween, a running animation).</summary>
        public static readonly List<Func<bool>> BusyChecks = new List<Func<bool>>();

        /// <summary>Builds the content of a scene by name into the scene being loaded; false when the name is unknown.</summary>
        public static Func<string, bool> SceneBuilder;

        /// <summary>Builds an inactive prefab asset of the given name around its root component type.</summary>
        public static Func<Type, string, GameObject> PrefabBuilder;

        public static bool QuitRequested { get; internal set; }

        internal static Scene SceneForNewObjects => SceneManager.SceneForNewObjects;
        internal static Scene DontDestroyOnLoadScene => SceneManager.DontDestroyOnLoadScene;

        /// <summary>Sets the data folder (holding Resources/ and StreamingAssets/) and the save folder.</summary>
        public static void Configure(string dataPath, string savePath)
        {
            Application.dataPath = dataPath;
            Application.streamingAssetsPath = System.IO.Path.Combine(dataPath, "StreamingAssets");
            Application.persistentDataPath = savePath;
            Application.temporaryCachePath = System.IO.Path.Combine(savePath, "cache");
            System.IO.Directory.CreateDirectory(Application.temporaryCachePath);
            Resources.RootPath = System.IO.Path.Combine(dataPath, "Resources");
        }

        internal static void Register(GameObject go)
        {
            _gameObjects.Add(go);
        }

        public static IEnumerable<GameObject> AllGameObjects()
        {
            return _gameObjects.Where(g => !g._destroyed).ToArray();
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in AllGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (var c in go._components.ToArray())
                {
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        // ---- messages ----

        private static MethodInfo FindMethod(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            if (!_methodCache.TryGetValue(key, out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
                }
                _methodCache[key] = method;
            }
            return method;
        }

        /// <summary>Calls a message method by name as Unity does; an exception is logged, not thrown.</summary>
        public static bool SendMessage(MonoBehaviour target, string name, object arg)
        {
            return SendMessageToObject(target, name, arg);
        }

        internal static bool SendMessageToObject(Object target, string name, object arg = null)
        {
            var method = FindMethod(target.GetType(), name);
            if (method == null)
            {
                return false;
            }
            try
            {
                var parameters = method.GetParameters().Length == 1 ? new[] { arg } : null;
                var result = method.Invoke(target, parameters);
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    StartCoroutine(mb, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }

        // ---- life cycle ----

        internal static void OnComponentAdded(Component component)
        {
            if (component is MonoBehaviour mb && component.gameObject.activeInHierarchy)
            {
                Awake(mb);
                if (mb.enabled)
                {
                    Enable(mb);
                }
            }
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (mb._awoken || mb._destroyed)
            {
                return;
            }
            mb._awoken = true;
            _startQueue.Add(mb);
            SendMessageToObject(mb, "Awake");
        }

        private static void Enable(MonoBehaviour mb)
        {
            if (mb._onEnableCalled || mb._destroyed)
            {
                return;
            }
            mb._onEnableCalled = true;
            SendMessageToObject(mb, "OnEnable");
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (!mb._onEnableCalled)
            {
                return;
            }
            mb._onEnableCalled = false;
            SendMessageToObject(mb, "OnDisable");
        }

        internal static void OnBehaviourEnabledChanged(Behaviour behaviour, bool enabled)
        {
            if (!(behaviour is MonoBehaviour mb) || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (enabled)
            {
                Awake(mb);
                Enable(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject root, bool active)
        {
            var behaviours = new List<MonoBehaviour>();
            CollectBehaviours(root, behaviours);
            if (active)
            {
                foreach (var mb in behaviours)
                {
                    if (mb.gameObject.activeInHierarchy)
                    {
                        Awake(mb);
                        if (mb.enabled)
                        {
                            Enable(mb);
                        }
                    }
                }
            }
            else
            {
                foreach (var mb in behaviours)
                {
                    Disable(mb);
                    StopAllCoroutines(mb);
                }
            }
        }

        private static void CollectBehaviours(GameObject go, List<MonoBehaviour> result)
        {
            result.AddRange(go._components.OfType<MonoBehaviour>().Where(m => !m._destroyed));
            foreach (var child in go.transform._children.ToArray())
            {
                CollectBehaviours(child.gameObject, result);
            }
        }

        private static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            foreach (var go in _gameObjects.ToArray())
            {
                if (go._destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in go._components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.enabled && !mb._destroyed && mb._awoken)
                    {
                        yield return mb;
                    }
                }
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null))
            {
                return;
            }
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (var child in go.transform._children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (var c in go._components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.transform._parent?._children.Remove(go.transform);
                go._destroyed = true;
                _gameObjects.Remove(go);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject?._components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c._destroyed)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                StopAllCoroutines(mb);
                if (mb._awoken)
                {
                    SendMessageToObject(mb, "OnDestroy");
                }
            }
            c._destroyed = true;
        }

        private static void ProcessDestroyQueue()
        {
            var due = _destroyQueue.Where(p => p.Value <= Time.time).ToList();
            foreach (var p in due)
            {
                _destroyQueue.Remove(p);
                DestroyNow(p.Key);
            }
        }

        internal static void DestroyScene(Scene scene)
        {
            foreach (var go in _gameObjects.Where(g => !g._destroyed && g.transform.parent == null && g._scene == scene).ToArray())
            {
                DestroyNow(go);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (owner._destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            owner._coroutines.Add(coroutine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine coroutine)
        {
            if (coroutine == null)
            {
                return;
            }
            Finish(coroutine);
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in owner._coroutines.Where(c => c._stack.Count > 0 && c._stack.First() == routine).ToArray())
            {
                Finish(c);
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in owner._coroutines.ToArray())
            {
                Finish(c);
            }
        }

        private static void Finish(Coroutine c)
        {
            c._done = true;
            c._owner._coroutines.Remove(c);
            _coroutines.Remove(c);
        }

        /// <summary>Runs a coroutine until its next wait.</summary>
        private static void Step(Coroutine c)
        {
            while (!c._done)
            {
                var top = c._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Finish(c);
                    Debug.LogException(e);
                    return;
                }
                if (c._done)
                {
                    return;
                }
                if (!moved)
                {
                    c._stack.Pop();
                    if (c._stack.Count == 0)
                    {
                        Finish(c);
                        // As in Unity, a coroutine waiting on this one goes on at once, in the same frame.
                        foreach (var waiting in _coroutines.Where(w => !w._done && w._wait == c).ToArray())
                        {
                            waiting._wait = null;
                            Step(waiting);
                        }
                        return;
                    }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    c._stack.Push(nested);
                    continue;
                }
                c._wait = current;
                c._yieldFrame = Time.frameCount;
                if (current is WaitForSeconds wfs)
                {
                    c._resumeAt = Time.time + wfs._seconds;
                }
                else if (current is WaitForSecondsRealtime wfsr)
                {
                    c._resumeAt = Time.realtimeSinceStartup + wfsr.waitTime;
                }
                return;
            }
        }

        private static bool IsReady(Coroutine c, string phase)
        {
            switch (c._wait)
            {
                case null:
                    return phase == "update";
                case WaitForEndOfFrame _:
                    return phase == "endOfFrame";
                case WaitForFixedUpdate _:
                    return phase == "fixed";
                case WaitForSeconds _:
                    return phase == "update" && Time.time >= c._resumeAt;
                case WaitForSecondsRealtime _:
                    return phase == "update" && Time.realtimeSinceStartup >= c._resumeAt;
                case Coroutine other:
                    return phase == "update" && other._done;
                case AsyncOperation op:
                    return (phase == "update" || phase == "load") && op.isDone;
                case CustomYieldInstruction custom:
                    return phase == "update" && !custom.keepWaiting;
                default:
                    return phase == "update";
            }
        }

        private static void ResumeCoroutines(string phase)
        {
            foreach (var c in _coroutines.ToArray())
            {
                if (!c._done && (phase != "update" || c._yieldFrame < Time.frameCount) && IsReady(c, phase))
                {
                    c._wait = null;
                    Step(c);
                }
            }
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopySerializedFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject sourceGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var previous = SceneManager.OverrideSceneForNewObjects;
            var cloneRoot = CloneHierarchy(sourceGo, map);
            cloneRoot.name = sourceGo.name + "(Clone)";
            var pairs = map.Where(p => p.Key is Component).ToList();
            foreach (var p in pairs)
            {
                CopySerializedFields(p.Key, p.Value, map);
            }
            cloneRoot.transform.localPosition = sourceGo.transform.localPosition;
            cloneRoot.transform.localRotation = sourceGo.transform.localRotation;
            cloneRoot.transform.localScale = sourceGo.transform.localScale;
            if (parent != null)
            {
                cloneRoot.transform.SetParent(parent, worldSpace);
            }
            if (position.HasValue)
            {
                cloneRoot.transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                cloneRoot.transform.rotation = rotation.Value;
            }
            if (sourceGo.activeSelf)
            {
                cloneRoot.SetActive(true);
            }
            return map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.SetActive(false);
            clone.layer = source.layer;
            clone.tag = source.tag;
            map[source] = clone;
            if (source.transform is RectTransform)
            {
                clone.AddComponent<RectTransform>();
            }
            map[source.transform] = clone.transform;
            foreach (var c in source._components)
            {
                if (c is Transform || c._destroyed)
                {
                    continue;
                }
                var copy = clone.AddComponent(c.GetType());
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabled = b.enabled;
                }
                map[c] = copy;
            }
            foreach (var child in source.transform._children)
            {
                var childClone = CloneHierarchy(child.gameObject, map);
                childClone.transform.SetParent(clone.transform, false);
                childClone.transform.localPosition = child.localPosition;
                childClone.transform.localRotation = child.localRotation;
                childClone.transform.localScale = child.localScale;
                if (child.gameObject.activeSelf)
                {
                    childClone.SetActive(true);
                }
            }
            if (source.transform is RectTransform srcRect)
            {
                var dst = (RectTransform)clone.transform;
                dst.anchorMin = srcRect.anchorMin;
                dst.anchorMax = srcRect.anchorMax;
                dst.pivot = srcRect.pivot;
                dst.sizeDelta = srcRect.sizeDelta;
            }
            return clone;
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (f.Name.StartsWith("<"))
            {
                return false;
            }
            return f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerializedField(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static void CopySerializedFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, 0));
            }
        }

        private static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // Past a nesting depth of 10, the value is shared with the original instead of copied.
            // Unity's serializer stops at its depth limit of 10 and leaves deeper data out of the
            // clone.
            if (value == null || depth > 10)
            {
                return value;
            }
            var type = value.GetType();
            if (value is Object uo)
            {
                return map.TryGetValue(uo, out var mapped) ? mapped : uo;
            }
            // A delegate is handed over by reference, so the clone shares the original's handlers.
            // Unity does not serialize delegate fields, so its clone would not carry them over.
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate)
            {
                return value;
            }
            if (type.IsArray)
            {
                var array = (Array)value;
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), type.GetElementType(), map, depth + 1), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)value;
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item, type.GetGenericArguments()[0], map, depth + 1));
                }
                return copy;
            }
            // A struct is returned as it is, so any array or class object it holds is shared with
            // the original. Unity's serializer copies the fields of a serializable struct one by
            // one instead.
            if (type.IsValueType)
            {
                return value;
            }
            if (type.GetCustomAttribute<SerializableAttribute>() != null)
            {
                object copy;
                try
                {
                    copy = Activator.CreateInstance(type, true);
                }
                catch (MissingMethodException)
                {
                    copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                }
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (IsSerializedField(f))
                        {
                            f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
                        }
                    }
                }
                return copy;
            }
            // Any other reference value, such as a Dictionary or an instance of a class without
            // Serializable, is shared with the original. Unity does not serialize such a field, so
            // its clone keeps the field's own initial value instead.
            return value;
        }

        // ---- the player loop ----

        /// <summary>Runs one frame of 1/60 s: scene loads, fixed steps, Start, Update, coroutines, LateUpdate, end of frame.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            SceneManager.ProcessPendingLoads();
            // As in Unity, a coroutine waiting on a scene load goes on before the scene's Start and Update.
            ResumeCoroutines("load");
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (var mb in ActiveBehaviours())
                {
                    SendMessageToObject(mb, "FixedUpdate");
                }
                PhysicsStep?.Invoke(Time.fixedDeltaTime);
                ResumeCoroutines("fixed");
            }
            RunStarts();
            foreach (var mb in ActiveBehaviours())
            {
                if (mb._started)
                {
                    SendMessageToObject(mb, "Update");
                }
            }
            ResumeCoroutines("update");
            FrameUpdate?.Invoke();
            foreach (var mb in ActiveBehaviours())
            {
                if (mb._started)
                {
                    SendMessageToObject(mb, "LateUpdate");
                }
            }
            ResumeCoroutines("endOfFrame");
            ProcessDestroyQueue();
            Input.EndFrame();
        }

        private static void RunStarts()
        {
            while (true)
            {
                var ready = _startQueue.Where(mb => !mb._destroyed && mb.isActiveAndEnabled).ToList();
                if (ready.Count == 0)
                {
                    break;
                }
                foreach (var mb in ready)
                {
                    _startQueue.Remove(mb);
                    mb._started = true;
                    SendMessageToObject(mb, "Start");
                }
            }
            _startQueue.RemoveAll(mb => mb._destroyed);
        }

        /// <summary>True while timed work is pending: a scene load, a destroy, a timed wait (when counted), or a stand-in's busy check.</summary>
        public static bool IsBusy(bool countTimedWaits)
        {
            if (SceneManager.HasPendingLoads || _destroyQueue.Count > 0 || _startQueue.Any(mb => mb.isActiveAndEnabled))
            {
                return true;
            }
            if (_coroutines.Any(c => c._wait is AsyncOperation || (countTimedWaits && (c._wait is WaitForSeconds || c._wait is WaitForSecondsRealtime))))
            {
                return true;
            }
            return BusyChecks.Any(check => check());
        }

        /// <summary>
        /// Runs frames until nothing timed is pending for a few frames, or maxSeconds of game time pass. Timed waits
        /// count only for the first timedWaitSeconds: a repeating one (a ticking timer, an idle animation) never ends.
        /// </summary>
        public static void RunUntilIdle(float maxSeconds = 60f, float timedWaitSeconds = 10f)
        {
            float start = Time.realtimeSinceStartup;
            _idleFrames = 0;
            while (_idleFrames < 5 && Time.realtimeSinceStartup < start + maxSeconds && !QuitRequested)
            {
                Frame();
                _idleFrames = IsBusy(Time.realtimeSinceStartup < start + timedWaitSeconds) ? 0 : _idleFrames + 1;
            }
        }

        public static void RunFor(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end - 1e-6f && !QuitRequested)
            {
                Frame();
            }
        }

        /// <summary>Sends OnApplicationPause to every active behaviour, as the device does on going to the background and back.</summary>
        public static void Pause(bool paused)
        {
            foreach (var mb in ActiveBehaviours().ToArray())
            {
                SendMessageToObject(mb, "OnApplicationPause", paused);
            }
        }

        public static void Quit()
        {
            foreach (var mb in ActiveBehaviours().ToArray())
            {
                SendMessageToObject(mb, "OnApplicationQuit");
            }
            PlayerPrefs.Save();
            // Only this flag ends the run loops. No OnDisable or OnDestroy is sent and nothing is
            // torn down, unlike Unity, which sends both to its objects when the application quits.
            QuitRequested = true;
        }
    }
}
