// Host entry of the Unity engine stand-in (not Unity's): it does the engine's part for the example and
// the tests. It builds scenes, sends the messages in Unity's order, runs frames at 60 a second with
// the fixed steps, coroutines and tweens, holds the keys, clones and destroys objects, and fills
// serialized fields as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Func<bool>> tickers = new List<Func<bool>>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static bool inFixed;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int loading, frame, pendingScene = -1;
        static bool inFrame;
        static float fixedClock;

        public static bool QuitRequested { get; internal set; }

        /// <summary>Where PlayerPrefs.Save writes and the next run reads back.</summary>
        public static string PrefsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "unity-stand-in", "PlayerPrefs.txt");

        /// <summary>A prefab: kept out of the scene (no messages, not found), copied in by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        /// <summary>Builds objects as a scene load does: Awake and OnEnable only once all are made.</summary>
        public static void Build(Action build)
        {
            loading++;
            try
            {
                build();
            }
            finally
            {
                loading--;
            }

            foreach (var g in Live().ToArray())
            foreach (var c in g.components.ToArray())
                if (!c.awoken) Wake(c);
        }

        /// <summary>Destroys every object and clears time, keys, coroutines, tweens and PlayerPrefs in memory.</summary>
        public static void Reset()
        {
            Clear();
            Time.time = Time.realtimeSinceStartup = fixedClock = 0;
            Time.timeScale = 1;
            held.Clear();
            before.Clear();
            QuitRequested = false;
            PlayerPrefs.DeleteAll();
        }

        /// <summary>Runs n frames of 1/60 s, holding the given keys.</summary>
        public static void Frames(int n, params KeyCode[] keys)
        {
            for (var i = 0; i < n && !QuitRequested; i++)
            {
                held = new HashSet<KeyCode>(keys);
                Frame();
            }
        }

        static void Frame()
        {
            inFrame = true;
            frame++;
            // Every frame advances exactly 1/60 s of scaled time, and realtimeSinceStartup moves
            // by 1/60 s whatever the wall clock does; Unity measures both from real elapsed time.
            Time.realtimeSinceStartup += 1 / 60f;
            Time.frameDelta = Time.timeScale / 60f;
            Time.time += Time.frameDelta;
            RunStarts();
            for (fixedClock += Time.frameDelta; fixedClock >= Time.fixedDeltaTime; fixedClock -= Time.fixedDeltaTime)
            {
                inFixed = true;
                Each("FixedUpdate");
                Physics2D.Step();
                inFixed = false;
            }

            RunStarts();
            Each("Update");
            foreach (var co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co) || !co.ready()) continue;
                coroutines.Remove(co);
                Advance(co);
            }

            foreach (var tick in tickers.ToArray())
                if (!tick()) tickers.Remove(tick);
            Each("LateUpdate");
            // OnGUI runs once with KeyCode.None and once more for each key held this frame but not
            // the frame before; Unity instead calls OnGUI once for each of its own events, such as
            // layout and repaint.
            foreach (var key in held.Where(k => !before.Contains(k)).Prepend(KeyCode.None))
            {
                Event.current = new Event { keyCode = key };
                Each("OnGUI");
            }

            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time)
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }

            before = held;
            inFrame = false;
            if (pendingScene >= 0) Load(pendingScene);
        }

        internal static void Load(int index)
        {
            // A load asked for during a frame happens at that frame's end, and one asked for
            // outside a frame happens at once; Unity completes a LoadScene only on the following
            // frame.
            pendingScene = inFrame ? index : -1;
            if (inFrame) return;
            Clear();
            Build(scenes[index]);
        }

        static void Clear()
        {
            foreach (var g in objects.ToArray())
                if (g.transform.parent is null) DestroyNow(g);
            coroutines.Clear();
            tickers.Clear();
            doomed.Clear();
            Physics2D.touching.Clear();
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene && g.activeInHierarchy);

        static IEnumerable<MonoBehaviour> Running() =>
            Live().ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy);

        static void RunStarts()
        {
            foreach (var b in Running().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static void Each(string message)
        {
            foreach (var b in Running())
                if (b.started)
                    Call(b, message);
        }

        internal static Component Add(GameObject g, Type type)
        {
            var c = (Component) Activator.CreateInstance(type);
            c.gameObject = g;
            Fill(c, 0);
            g.components.Add(c);
            if (loading == 0 && g.inScene && g.activeInHierarchy) Wake(c);
            return c;
        }

        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }

            if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            if (loading > 0 || !g.inScene || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) Wake(c);
            foreach (var child in g.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (var b in g.components.OfType<Behaviour>().ToArray())
                if (b.awoken && b.enabled)
                    Call(b, "OnDisable");
            foreach (var child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
        }

        // Messages: found by name, any visibility; a coroutine method is started, as Unity does.
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls the message if the component has it; an exception is logged and the frame goes on.</summary>
        internal static bool Call(Component c, string message, object arg = null)
        {
            var m = Method(c.GetType(), message);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && c is MonoBehaviour b) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }

            return true;
        }

        /// <summary>Calls the message on every behaviour of the object; false when none has it.</summary>
        internal static bool Message(GameObject g, string message, object arg)
        {
            var found = false;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                if (!g.destroyed)
                    found |= Call(b, message, arg);
            return found;
        }

        internal static void Send(GameObject g, string message, object arg)
        {
            if (!Message(g, message, arg)) Debug.LogError($"SendMessage {message} has no receiver!");
        }

        /// <summary>Host: the parameter type of the first method of that name on the object's behaviours.</summary>
        public static Type ParameterType(GameObject g, string method) => g.components.OfType<MonoBehaviour>()
            .Select(b => Method(b.GetType(), method)?.GetParameters().FirstOrDefault()?.ParameterType).FirstOrDefault(t => t != null);

        // Coroutines: run to the first yield at once, then resumed after Update when their wait is over.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }

            var now = frame;
            switch (co.routine.Current)
            {
                case WaitForSeconds w:
                    var end = Time.time + w.seconds;
                    co.ready = () => Time.time >= end - 1e-5f;
                    break;
                case WaitForSecondsRealtime r:
                    var realEnd = Time.realtimeSinceStartup + r.seconds;
                    co.ready = () => Time.realtimeSinceStartup >= realEnd - 1e-5f;
                    break;
                // Any other yielded value, including WaitForFixedUpdate, WaitForEndOfFrame or a
                // nested coroutine, waits one frame here; Unity resumes these after the fixed
                // step, at the end of the frame, or once the inner coroutine has finished.
                default:
                    co.ready = () => frame > now;
                    break;
            }

            if (!co.owner.destroyed && co.owner.gameObject.activeInHierarchy) coroutines.Add(co);
        }

        internal static void StopCoroutine(IEnumerator routine) => coroutines.RemoveAll(co => co.routine == routine);

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // Destroying here only marks and unlinks objects and components and sends no OnDisable
            // or OnDestroy, while Unity sends both to the behaviours it destroys.
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }

            var g = (GameObject) obj;
            foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            g.transform.SetParent(null);
            g.destroyed = true;
            foreach (var comp in g.components) comp.destroyed = true;
            objects.Remove(g);
            coroutines.RemoveAll(co => co.owner.destroyed);
        }

        // Instantiate: copies the object, its children and its components' fields; references into the
        // original's own hierarchy point at the copy.
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component) original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            loading++;
            try
            {
                copy = Copy(source, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        CopyFields(from, (Component) pair.Value, map);
            }
            finally
            {
                loading--;
            }

            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Activate(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            g.SetActive(source.activeSelf);
            g.transform.SetParent(parent);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.rotation = source.transform.rotation;
            g.transform.localScale = source.transform.localScale;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (var c in source.components)
                if (!(c is Transform))
                    map[c] = Add(g, c.GetType());
            foreach (var child in source.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType(), true))
            {
                var value = f.GetValue(from);
                // Only UnityEngine object references, and arrays of them, are remapped or copied;
                // lists, other arrays and serializable class instances are shared by reference
                // between original and copy, while Unity's Instantiate gives the copy its own.
                if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    var copy = (Array) a.Clone();
                    for (var i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m))
                            copy.SetValue(m, i);
                    value = copy;
                }

                f.SetValue(to, value);
            }
        }

        /// <summary>Serialized fields (public or [SerializeField]); with engine, the stand-in's own state too.</summary>
        static IEnumerable<FieldInfo> Fields(Type type, bool engine)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly &&
                        (f.IsPublic || f.IsDefined(typeof(SerializeField)) || engine && t.Assembly == typeof(Engine).Assembly))
                        yield return f;
        }

        /// <summary>As Unity's serializer: strings, arrays, lists, UnityEvents and [Serializable] classes are never null.</summary>
        internal static void Fill(object o, int depth)
        {
            foreach (var f in Fields(o.GetType(), false))
            {
                var t = f.FieldType;
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) continue;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && depth < 7 && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    var value = Activator.CreateInstance(t);
                    Fill(value, depth + 1);
                    f.SetValue(o, value);
                }
            }
        }
    }
}
