// Stands in for Unity's engine: the player loop that Unity runs (messages, frames, physics steps,
// coroutines, timers, destroys and scene loads). A plain stand-in, not Unity: the host (example/)
// registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float at; }
        class Timer { public MonoBehaviour owner; public string method; public float at, rate; }

        /// <summary>One scene builder per build index, registered by the host.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int activeScene, pendingScene = -1;

        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static float fixedTime;

        /// <summary>The live, active objects of the scene, in the order they were made.</summary>
        public static GameObject[] Objects => objects.Where(go => go.activeInHierarchy).ToArray();

        /// <summary>Ends everything, time and input included, and loads the scene.</summary>
        public static void Start(int buildIndex) {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            doomed.Clear();
            routines.Clear();
            timers.Clear();
            touching.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.axes.Clear();
            Time.time = fixedTime = 0;
            Time.timeScale = 1;
            quit = false;
            pendingScene = -1;
            Load(buildIndex);
        }

        /// <summary>Keeps a prefab out of the scene: it is only copied.</summary>
        public static GameObject Prefab(GameObject go) {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) Prefab(child.gameObject);
            return go;
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds) {
            frame++;
            float delta = seconds * Time.timeScale;
            Time.deltaTime = delta;
            Time.time += delta;
            fixedTime += delta;
            while (fixedTime >= Time.fixedDeltaTime) {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics();
            }
            Time.deltaTime = delta;
            Send("Update");

            foreach (Timer t in timers.ToArray()) {
                if (!t.owner) {
                    timers.Remove(t);
                }
                else if (t.at <= Time.time) {
                    if (t.rate > 0) t.at += t.rate;
                    else timers.Remove(t);
                    Call(t.owner, t.method);
                }
            }
            foreach (Routine r in routines.ToArray()) {
                if (!r.owner || (frame >= r.frame && Time.time >= r.at && !Step(r))) routines.Remove(r);
            }

            foreach (var d in doomed.ToArray()) {
                if (d.at <= Time.time) {
                    doomed.Remove(d);
                    Kill(d.obj);
                }
            }
            Input.down.Clear();
            if (pendingScene >= 0) {
                int scene = pendingScene;
                pendingScene = -1;
                Load(scene);
            }
        }

        static void Load(int buildIndex) {
            foreach (GameObject go in objects.ToArray()) {
                if (!Root(go).kept) Kill(go);
            }
            activeScene = buildIndex;
            int first = objects.Count;
            scenes[buildIndex]();
            foreach (GameObject go in objects.Skip(first).ToArray()) {
                if (go.transform.parent is null) Awaken(go);
            }
        }

        internal static GameObject Root(GameObject go) => go.transform.parent is null ? go : Root(go.transform.parent.gameObject);

        internal static void Awaken(GameObject go) {
            if (go.prefab || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
                if (!b.awoken) {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                Call(b, "OnEnable");
            }
            foreach (Transform child in go.transform) Awaken(child.gameObject);
        }

        static void Send(string message) {
            foreach (MonoBehaviour b in Behaviours()) {
                if (!b.started && b.gameObject.activeInHierarchy) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours()) {
                if (b && b.gameObject.activeInHierarchy) Call(b, message);
            }
        }

        static List<T> Live<T>() => objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
        static List<MonoBehaviour> Behaviours() => Live<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList();

        // A message found by name, private ones too; an exception is printed and the frame goes on.
        static void Call(MonoBehaviour b, string name, params object[] args) {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m)) {
                m = methods[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try {
                m?.Invoke(b, args);
            }
            catch (TargetInvocationException e) {
                Console.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Bodies move only by their velocity and angular velocity; gravity, mass, drag and
        /// collision response are not applied. Unity applies default gravity to a dynamic
        /// Rigidbody2D and keeps solid colliders such as the walls from passing through each other.
        /// </summary>
        static void Physics() {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D rb in Live<Rigidbody2D>()) {
                if (rb.constraints == RigidbodyConstraints2D.FreezeAll) continue;
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0) rb.transform.rotation = Quaternion.Euler(0, 0, rb.angularVelocity * dt) * rb.transform.rotation;
            }
            List<Collider2D> colliders = Live<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    if (Touch(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
                }
            }
            foreach (var p in now) Trigger(touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D", p.Item1, p.Item2);
            foreach (var p in touching) {
                // When a touching collider is destroyed, no exit message is sent. Unity by default
                // (Physics2D.callbacksOnDisable) does send OnTriggerExit2D when a collider is
                // destroyed or disabled.
                if (!now.Contains(p) && p.Item1 && p.Item2) Trigger("OnTriggerExit2D", p.Item1, p.Item2);
            }
            touching = now;
        }

        // Triggers only: at least one is a trigger, at least one has a Rigidbody2D, not one object tree.
        static bool Touch(Collider2D a, Collider2D b) {
            if (!(a.isTrigger || b.isTrigger) || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) return false;
            if (Root(a.gameObject) == Root(b.gameObject)) return false;
            Vector2 pa = a.transform.position, pb = b.transform.position;
            Vector2 sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            return Math.Abs(pa.x - pb.x) * 2 < a.size.x * sa.x + b.size.x * sb.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y * sa.y + b.size.y * sb.y;
        }

        static void Trigger(string message, Collider2D a, Collider2D b) {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(m, message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(m, message, a);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body) {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        // Runs a coroutine to its next yield: null or 0 waits a frame, WaitForSeconds scaled seconds.
        static bool Step(Routine r) {
            try {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e) {
                Console.WriteLine(e);
                return false;
            }
            r.frame = frame + 1;
            r.at = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate) {
            timers.Add(new Timer { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

        static void Kill(Object obj) {
            if (obj is GameObject go) {
                foreach (Transform child in go.transform) Kill(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c) {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static T Find<T>() where T : Object {
            foreach (GameObject go in objects) {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) {
                    if (c is T t && t) return t;
                }
            }
            return null;
        }

        // Copies the object, its children and components; fields that point inside the copied tree
        // point at the copy.
        internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            var map = new Dictionary<Object, Object>();
            GameObject source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values) {
                if (!(o is Component c)) continue;
                for (Type type = c.GetType(); type != typeof(Object); type = type.BaseType) {
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object n)) f.SetValue(c, n);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Awaken(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            var go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components) {
                if (c is Transform) continue;
                var k = (Component)c.Clone();
                k.gameObject = go;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform) Copy(child.gameObject, go.transform, map);
            return go;
        }
    }
}
