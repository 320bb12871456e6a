// Stand-in for the game engine's player loop (not the engine): scenes, Awake/Start/Update, Invoke, coroutines, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Engine
    {
        internal class PendingInvoke { internal MonoBehaviour owner; internal string method; internal float at; }

        /// <summary>
        /// Each frame here lasts exactly this step times the time scale, and the physics loop uses
        /// the same step. In Unity, deltaTime follows the real time of each frame, and the physics
        /// step is the separate Time.fixedDeltaTime setting.
        /// </summary>
        internal const float FrameTime = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> sceneOrder = new List<string>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        internal static readonly List<(Collider a, Collider b)> stays = new List<(Collider, Collider)>();
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        internal static int frame, deferAwake, assetMode;
        static float fixedTime;
        internal static string currentScene, pendingLoad;
        internal static AsyncOperation pendingAsync;
        static List<Component> pendingAwake;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        internal static void Register(GameObject go)
        {
            if (assetMode > 0) go.isAsset = true;
            else objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset || !(c is MonoBehaviour)) return;
            if (pendingAwake != null) pendingAwake.Add(c);
            else if (deferAwake == 0 && c.gameObject.activeInHierarchy) Awake(c);
        }

        static void Awake(Component c)
        {
            if (c.awoken || c.destroyed || !(c is MonoBehaviour)) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (deferAwake > 0 || go.isAsset || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) Awake(c);
            foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[(type, name, args)] = found;
        }

        internal static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m == null && args.Length > 0 && (m = Method(c.GetType(), name, 0)) != null) args = new object[0];
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static bool SendMessage(GameObject go, string name, params object[] args)
        {
            bool any = false;
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                if (Method(b.GetType(), name, args.Length) != null || Method(b.GetType(), name, 0) != null) { any = true; Call(b, name, args); }
            return any;
        }

        // As the engine does, a script's exception is printed and the game goes on.
        internal static void Report(Exception e) { Host.Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace.Split('\n')[0].Trim()); }

        static IEnumerable<MonoBehaviour> Running()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>()
                .Where(b => b.enabled && b.awoken && !b.destroyed).ToList();
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour b in Running()) if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, name);
        }

        internal static void Frame()
        {
            DestroyDue();
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour b in Running()) if (!b.started) { b.started = true; Call(b, "Start"); }
            // The physics steps of the game time that passed: none while time stands.
            for (fixedTime += Time.deltaTime; fixedTime >= FrameTime; fixedTime -= FrameTime)
            {
                Message("FixedUpdate");
                foreach (var (a, b) in stays.ToList())
                {
                    if (a == null || b == null) { stays.Remove((a, b)); continue; }
                    SendMessage(a.gameObject, "OnTriggerStay", b);
                    SendMessage(b.gameObject, "OnTriggerStay", a);
                }
            }
            Message("Update");
            foreach (Component c in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList())) c.EngineUpdate();
            foreach (PendingInvoke i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner != null) Call(i.owner, i.method);
            }
            foreach (Coroutine c in coroutines.ToList()) if (Ready(c)) Step(c);
            foreach (MonoBehaviour b in Running())
            {
                Animator animator = b.GetComponent<Animator>();
                // This stub calls OnAnimatorIK once a frame, for layer 0, whenever an enabled
                // Animator sits beside the script. Unity calls it only for animator layers that
                // have IK Pass turned on.
                if (animator != null && animator.enabled) Call(b, "OnAnimatorIK", 0);
            }
            Message("LateUpdate");
            Input.EndFrame();
            if (pendingAsync != null && (pendingAsync.progress += 0.3f) >= 0.9f)
            {
                AsyncOperation op = pendingAsync;
                pendingAsync = null;
                Load(op.scene);
                op.progress = 1f;
                op.isDone = true;
            }
            if (pendingLoad != null) { string s = pendingLoad; pendingLoad = null; Load(s); }
            DestroyDue();
        }

        // At the end of a frame; a host call between frames counts as made in the frame that just ended.
        static void DestroyDue()
        {
            foreach (var entry in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
        }

        static bool Ready(Coroutine c)
        {
            if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); return false; }
            if (c.steppedFrame == frame || !coroutines.Contains(c)) return false;
            if (c.waitFor is WaitForSeconds) return Time.time >= c.resumeAt;
            if (c.waitFor is AsyncOperation op) return op.isDone;
            return true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        /// <summary>
        /// A Transform passed on its own is left as it is, with no message. Unity refuses to
        /// destroy a Transform and logs an error instead.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(obj is Transform)) c.gameObject.components.Remove(c);
            else if (obj is Transform) return;
            obj.destroyed = true;
        }

        internal static void Load(string scene)
        {
            if (!scenes.TryGetValue(scene, out Action build)) { Debug.LogError("Scene '" + scene + "' is not registered"); return; }
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad && (g.hideFlags & HideFlags.DontSave) == 0)) DestroyNow(go);
            stays.Clear();
            currentScene = scene;
            pendingAwake = new List<Component>();
            build();
            List<Component> toAwake = pendingAwake;
            pendingAwake = null;
            foreach (Component c in toAwake) if (c.gameObject.activeInHierarchy) Awake(c);
        }

        internal static GameObject Asset(string path)
        {
            if (assets.TryGetValue(path, out GameObject asset) && asset != null) return asset;
            assetMode++;
            try { asset = prefabBuilders.TryGetValue(path, out Func<GameObject> build) ? build() : new GameObject(path.Split('/').Last()); }
            finally { assetMode--; }
            return assets[path] = asset;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // Only a GameObject can be cloned here, and any other Object fails this cast. Unity's
            // Instantiate also accepts a component and returns the copy of that component on a
            // cloned object.
            GameObject source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            deferAwake++;
            int mode = assetMode;
            assetMode = 0;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                Func<Object, Object> remap = o => o != null && map.TryGetValue(o, out Object n) ? n : o;
                foreach (Component c in map.Values.OfType<Component>().ToList()) { Remap(c, remap); c.OnCloned(remap); }
            }
            finally { deferAwake--; assetMode = mode; }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            AwakeTree(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = source.tag, isStatic = source.isStatic, hideFlags = source.hideFlags };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            // Only the local position and rotation are carried over to the copy. Unity's
            // Instantiate also keeps the local scale of the original.
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)c.ShallowCopy();
                n.gameObject = copy;
                n.awoken = n.started = false;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void Remap(Component c, Func<Object, Object> remap)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o) f.SetValue(c, remap(o));
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++) n.SetValue(remap((Object)n.GetValue(i)), i);
                        f.SetValue(c, n);
                    }
                }
        }

        internal static void Reset()
        {
            foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null)) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); stays.Clear(); ignored.Clear(); assets.Clear();
            pendingLoad = null; pendingAsync = null; currentScene = null;
            frame = 0;
            fixedTime = 0f;
            Time.time = 0f; Time.timeScale = 1f; Time.deltaTime = 0f;
            Input.Clear();
            PlayerPrefs.Reload();
            Random.InitState(0);
        }
    }
}
