// Stand-in for the game engine's host side (not scripting API): what the start and the tests drive in place of the engine,
// its scene files, the touch screen and the physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Sounds = new List<string>();

        internal static void Print(string line) { Log.Add(line); Console.WriteLine(line); }

        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
            if (!Engine.sceneOrder.Contains(name)) Engine.sceneOrder.Add(name);
        }
        public static void RegisterPrefab(string path, Func<GameObject> build) { Engine.prefabBuilders[path] = build; }
        public static GameObject Prefab(string path) { return Engine.Asset(path); }
        public static void LoadScene(string name) { Engine.Load(name); }
        public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }
        public static void PressKey(KeyCode key) { Input.Press(key); }

        // Finds an object by name, active ones first; prints when there is none.
        public static GameObject Find(string name)
        {
            GameObject go = GameObject.Find(name) ?? Engine.SceneObjects().FirstOrDefault(g => g.name == name);
            if (go == null) Print("No object named " + name);
            return go;
        }

        public static bool Click(string name)
        {
            UI.Button button = Engine.SceneObjects().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<UI.Button>()).FirstOrDefault(b => b != null);
            if (button == null) { Print("No button named " + name); return false; }
            bool blocked = button.gameObject.GetComponentsInParentAll<CanvasGroup>().Any(g => !g.interactable || !g.blocksRaycasts);
            if (!button.enabled || !button.interactable || blocked) { Print("Button " + name + " does not respond"); return false; }
            try { button.onClick.Invoke(); }
            catch (Exception e) { Engine.Report(e); }
            return true;
        }

        public static bool SendEvent(string objectName, string method)
        {
            GameObject go = Find(objectName);
            if (go == null) return false;
            if (!Engine.SendMessage(go, method)) { Print(objectName + " has no method " + method); return false; }
            return true;
        }

        public static bool State(string objectName, string behaviour, string phase)
        {
            GameObject go = Find(objectName);
            Animator animator = go == null ? null : go.GetComponent<Animator>();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(behaviour)).FirstOrDefault(t => t != null && typeof(StateMachineBehaviour).IsAssignableFrom(t));
            if (animator == null || type == null) { Print("No animator state behaviour " + behaviour + " on " + objectName); return false; }
            StateMachineBehaviour b = (StateMachineBehaviour)Activator.CreateInstance(type);
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            try
            {
                if (phase == "enter") b.OnStateEnter(animator, info, 0);
                else if (phase == "update") b.OnStateUpdate(animator, info, 0);
                else if (phase == "exit") b.OnStateExit(animator, info, 0);
                else { Print("No state phase " + phase); return false; }
            }
            catch (Exception e) { Engine.Report(e); }
            return true;
        }

        public static bool Touch(string a, string b) { return Contact(a, b, true); }
        public static bool Leave(string a, string b) { return Contact(a, b, false); }

        static bool Contact(string nameA, string nameB, bool begin)
        {
            GameObject a = Find(nameA), b = Find(nameB);
            if (a == null || b == null) return false;
            Collider ca = a.GetComponents<Collider>().FirstOrDefault(c => c.enabled), cb = b.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
            if (ca == null || cb == null) { Print("No enabled collider on " + (ca == null ? nameA : nameB)); return false; }
            if (Engine.ignored.Contains((ca, cb)) || Engine.ignored.Contains((cb, ca))) { Print("Contact ignored"); return false; }
            // Here neither object needs a Rigidbody, while Unity raises trigger and collision
            // messages only when at least one of the pair has one. Only trigger pairs get Stay
            // messages each physics step here, whereas Unity also sends OnCollisionStay while
            // non-trigger colliders keep touching.
            if (ca.isTrigger || cb.isTrigger)
            {
                string message = begin ? "OnTriggerEnter" : "OnTriggerExit";
                Engine.SendMessage(a, message, cb);
                Engine.SendMessage(b, message, ca);
                if (begin) Engine.stays.Add((ca, cb)); else Engine.stays.RemoveAll(s => s == (ca, cb) || s == (cb, ca));
            }
            else
            {
                string message = begin ? "OnCollisionEnter" : "OnCollisionExit";
                Engine.SendMessage(a, message, new Collision(cb));
                Engine.SendMessage(b, message, new Collision(ca));
            }
            return true;
        }

        public static bool Move(string name, Vector3 position)
        {
            GameObject go = Find(name);
            if (go != null) go.transform.position = position;
            return go != null;
        }

        // The active objects with their tags and the values a player sees.
        public static string Show()
        {
            var text = new StringBuilder();
            foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null && g.activeSelf && (g.hideFlags & HideFlags.HideInHierarchy) == 0))
                Describe(root, 0, text);
            return text.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder text)
        {
            text.Append(new string(' ', depth * 2)).Append(go.name);
            if (go.tag != "Untagged") text.Append(" [").Append(go.tag).Append(']');
            UI.Text label = go.GetComponent<UI.Text>();
            if (label != null && label.enabled) text.Append(" text=\"").Append(label.text).Append('"');
            UI.Image image = go.GetComponent<UI.Image>();
            if (image != null && image.type == UI.Image.Type.Filled) text.Append(" fill=").Append(image.fillAmount.ToString("0.###"));
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            if (group != null) text.Append(" alpha=").Append(group.alpha.ToString("0.##"));
            text.AppendLine();
            foreach (Transform child in go.transform.children.Where(c => c.gameObject.activeSelf)) Describe(child.gameObject, depth + 1, text);
        }

        // One object as a player sees it: where it stands and faces, and each component, on or off, with the values that show.
        public static string Look(string name)
        {
            GameObject go = Find(name);
            if (go == null) return "";
            var text = new StringBuilder(go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position + " facing " + go.transform.eulerAngles.y.ToString("0.#") + " degrees\n");
            foreach (Component c in go.components.Where(c => !(c is Transform)))
            {
                text.Append("  ").Append(c.GetType().Name);
                if (c is Behaviour behaviour) text.Append(behaviour.enabled ? " on" : " off");
                if (c is Collider collider) text.Append(collider.enabled ? " on" : " off");
                text.AppendLine(Values(c));
            }
            return text.ToString();
        }

        static string Values(Component c)
        {
            switch (c)
            {
                case Animator a: return string.Concat(a.parameters.Select(p => " " + p.Key + "=" + p.Value));
                case UI.Button b: return " interactable=" + b.interactable;
                case UI.Image i: return " sprite=" + (i.sprite == null ? "none" : i.sprite.name);
                case UI.Text t: return " text=\"" + t.text + "\"";
                case AudioSource s: return " clip=" + (s.clip == null ? "none" : s.clip.name) + " mute=" + s.mute;
                case Rigidbody r: return " kinematic=" + r.isKinematic + " velocity=" + r.velocity;
                case SkinnedMeshRenderer r: return " materials=" + string.Join(",", r.materials.Select(m => m.name));
                default: return "";
            }
        }

        // Back to a fresh start: every object gone, time and keys reset, saved settings read again from their file.
        public static void Reset()
        {
            Engine.Reset();
            Log.Clear();
            Sounds.Clear();
        }

        static IEnumerable<T> GetComponentsInParentAll<T>(this GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (T c in t.gameObject.GetComponents<T>()) yield return c;
        }
    }
}
