// Stand-in for the game engine's player loop and for the editor's side (not engine API): it runs
// frames (Awake, Start, FixedUpdate, physics and contact messages, Update, coroutines, LateUpdate),
// holds keys, keeps prefabs out of the scene, copies objects and empties the scene between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator enumerator;
            public float until;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider, bool)> contacts = new HashSet<(Collider, Collider, bool)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float owed;
        static int frame;

        /// <summary>The build list, index 0 first.</summary>
        public static List<string> BuildScenes = new List<string>();
        public static bool quitAsked { get; internal set; }
        public static string urlOpened { get; internal set; }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key) => Input.held.Remove(key);

        /// <summary>An object kept out of the scene (no messages, no Find, no physics) for Instantiate to copy.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            contacts.Clear();
            Input.held.Clear();
            Input.down.Clear();
            PlayerPrefs.ints.Clear();
            Time.time = owed = 0;
            SceneManager.active = default;
            quitAsked = false;
            urlOpened = null;
            Unity.Services.Core.UnityServices.started = false;
            Unity.Services.Analytics.AnalyticsService.Instance = new Unity.Services.Analytics.AnalyticsService();
        }

        internal static IEnumerable<GameObject> Live(bool inactiveToo = false) => objects.Where(g => g.inScene && (inactiveToo || g.activeInHierarchy)).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour c, string name, object argument = null)
        {
            if (!methods.TryGetValue((c.GetType(), name), out var m))
            {
                for (var t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(c.GetType(), name)] = m;
            }
            // An exception from a script leaves Frame and ends the run here, unlike Unity, which
            // logs it and goes on with the other scripts.
            try { m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static void Send(string name)
        {
            foreach (var c in Behaviours())
                if (c.started && c.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, name);
        }

        static void Message(GameObject g, string name, object argument)
        {
            if (!g.inScene || !g.activeInHierarchy) return;
            // Disabled behaviours get no contact message here, unlike Unity, which sends trigger
            // and collision messages to disabled scripts too.
            foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                if (c.enabled && !c.destroyed) Call(c, name, argument);
        }

        /// <summary>Awake, once, on the behaviours of an active object in the scene.</summary>
        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy) return;
            foreach (var c in g.components.OfType<MonoBehaviour>().Where(c => !c.awoken).ToList())
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            foreach (var child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            for (bool any = true; any;)
            {
                any = false;
                foreach (var c in Behaviours().Where(b => b.awoken && !b.started && b.enabled))
                {
                    any = c.started = true;
                    Call(c, "Start");
                }
            }
            // Time.time has already moved by the whole frame during these FixedUpdate calls,
            // unlike Unity, where it gives the fixed-step time inside FixedUpdate.
            for (owed += deltaTime; owed >= Time.fixedDeltaTime - 1e-5f; owed -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Step();
                Time.deltaTime = deltaTime;
            }
            Send("Update");
            foreach (var r in routines.ToList())
            {
                // Only a destroyed owner ends its routines here; in Unity, deactivating the
                // owner's object stops them as well.
                if (r.owner.destroyed) routines.Remove(r);
                else if (routines.Contains(r) && r.frame != frame && Time.time + 1e-4f >= r.until) Advance(r);
            }
            Send("LateUpdate");
            foreach (var o in doomed.ToList()) Remove(o);
            doomed.Clear();
            Input.down.Clear();
        }

        static void Remove(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
            if (!(o is GameObject g)) return;
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            foreach (var k in g.components) k.destroyed = true;
            g.transform.Attach(null);
            objects.Remove(g);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            var r = new Routine { owner = owner, enumerator = enumerator };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.enumerator.MoveNext()) routines.Remove(r);
            else
            {
                r.until = Time.time + (r.enumerator.Current is WaitForSeconds w ? w.seconds : 0);
                r.frame = frame;
            }
        }

        /// <summary>One fixed step: bodies move, then contact messages.</summary>
        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var body in Live().SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToList())
            {
                if (body.useGravity) body.velocity += Physics.gravity * dt;
                var boxes = body.gameObject.components.OfType<Collider>().Where(c => c.enabled && !c.isTrigger).Select(c => c.bounds).ToList();
                if (boxes.Count == 0)
                {
                    body.transform.position += body.velocity * dt;
                    continue;
                }
                Vector3 min = boxes[0].min, max = boxes[0].max;
                foreach (var b in boxes)
                    for (int a = 0; a < 3; a++) { min[a] = MathF.Min(min[a], b.min[a]); max[a] = MathF.Max(max[a], b.max[a]); }
                var stopped = Physics.Sweep(body.gameObject, new Bounds((min + max) / 2, max - min), body.velocity * dt);
                var v = body.velocity;
                // A blocked axis simply loses its velocity, with none of the bounce, friction or
                // turning that Unity's physics would apply.
                for (int a = 0; a < 3; a++) if (stopped[a] != 0) v[a] = 0;
                body.velocity = v;
            }

            bool HasBody(Collider c) => c.GetComponent<Rigidbody>() != null || c.GetComponent<CharacterController>() != null;
            bool Moving(Collider c) => c.GetComponent<Rigidbody>() is Rigidbody r && !r.isKinematic;
            var colliders = Physics.Colliders().ToList();
            var now = new HashSet<(Collider, Collider, bool)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Bounds p = a.bounds, q = b.bounds;
                    // Contact is judged on axis-aligned bounds with 0.01 slack, so boxes that only
                    // come near, or are rotated, can touch here where Unity's shape tests find no
                    // contact.
                    if (a.gameObject == b.gameObject || Enumerable.Range(0, 3).Any(x => p.min[x] > q.max[x] + 0.01f || q.min[x] > p.max[x] + 0.01f)) continue;
                    if ((a.isTrigger || b.isTrigger) && (HasBody(a) || HasBody(b))) now.Add((a, b, true));
                    else if (Moving(a) || Moving(b)) now.Add((a, b, false));
                }
            foreach (var pair in now.ToList()) Contact(pair, contacts.Contains(pair) ? "Stay" : "Enter");
            // A side disabled, deactivated or destroyed while they overlap sends no Exit.
            foreach (var pair in contacts.Where(c => !now.Contains(c) && colliders.Contains(c.Item1) && colliders.Contains(c.Item2)).ToList()) Contact(pair, "Exit");
            contacts = now;
        }

        static void Contact((Collider a, Collider b, bool trigger) pair, string phase)
        {
            if (pair.trigger)
            {
                Message(pair.a.gameObject, "OnTrigger" + phase, pair.b);
                Message(pair.b.gameObject, "OnTrigger" + phase, pair.a);
            }
            else
            {
                Message(pair.a.gameObject, "OnCollision" + phase, new Collision { collider = pair.b, gameObject = pair.b.gameObject });
                Message(pair.b.gameObject, "OnCollision" + phase, new Collision { collider = pair.a, gameObject = pair.a.gameObject });
            }
        }

        /// <summary>Instantiate: the copy is a root at the original's world pose, and references into
        /// the copied hierarchy point to the copy's counterparts. Of a script's own fields, only those
        /// the engine serializes are copied; the others keep their initial values.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject Clone(GameObject o, Transform parent)
            {
                var g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
                if (o.transform is RectTransform) g.ToRect();
                map[o] = g;
                map[o.transform] = g.transform;
                g.transform.Attach(parent);
                foreach (var c in o.components.Where(c => !(c is Transform)))
                {
                    var k = (Component)Activator.CreateInstance(c.GetType());
                    k.gameObject = g;
                    g.components.Add(k);
                    map[c] = k;
                }
                foreach (var child in o.transform.children) Clone(child.gameObject, g.transform);
                return g;
            }
            object Map(object v)
            {
                if (v is Object o && map.TryGetValue(o, out var m)) return m;
                if (!(v is Array array)) return v;
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i)), i);
                return copy;
            }
            var root = Clone(original, null);
            foreach (var pair in map.Where(p => p.Key is Component))
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsNotSerialized && (t.Assembly == typeof(Host).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField)))))
                        f.SetValue(pair.Value, Map(f.GetValue(pair.Key)));
            root.name = original.name + "(Clone)";
            root.transform.localPosition = original.transform.position;
            root.transform.localRotation = original.transform.rotation;
            root.transform.localScale = original.transform.lossyScale;
            Wake(root);
            return root;
        }
    }
}
