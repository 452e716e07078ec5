// Stand-in for the Unity engine: the player loop that the start drives (scene list, frame order,
// messages, coroutines, animator clip events, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;
        internal bool endOfFrame;
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        static int frameCount;

        /// <summary>Empties the scene and the engine's state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            Input.keys.Clear();
            Time.timeScale = 1f;
            Time.time = fixedTime = 0f;
            frameCount = 0;
        }

        /// <summary>An object outside the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Calls a message by name, at any access level, on the enabled behaviours of an active object.</summary>
        static void SendMessage(GameObject go, string message)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (mb.enabled && go.activeInHierarchy && !go.destroyed) Call(mb, message);
        }

        static void Call(MonoBehaviour mb, string message)
        {
            var key = (mb.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            // Only Awake is sent here; Unity follows it with OnEnable, which this stub never
            // sends.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); return; }
            if (!more) return;
            c.frame = frameCount;
            c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            coroutines.Add(c);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.gameObject == null) { coroutines.Remove(c); continue; }
                if (c.endOfFrame != endOfFrame || Time.time < c.resumeAt) continue;
                if (!endOfFrame && c.frame == frameCount) continue;
                Step(c);
            }
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().Where(o => o.activeInHierarchy && !o.destroyed)
                .SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).Where(b => b.enabled);

        /// <summary>
        /// One frame, as Unity orders it: FixedUpdate steps, Start of new behaviours, Update, resumed
        /// coroutines, animator clip events, end-of-frame coroutines, destroys, key presses cleared.
        /// </summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            float dt = seconds * Time.timeScale;
            fixedTime += dt;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                // Only behaviours that already ran Start get fixed steps, so a new one misses them
                // in its first frame, while Unity calls Start before that frame's FixedUpdate.
                foreach (MonoBehaviour mb in Live().Where(b => b.started).ToArray()) Call(mb, "FixedUpdate");
            }
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (MonoBehaviour mb in Live().Where(b => !b.started).ToArray()) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Live().ToArray()) Call(mb, "Update");
            Resume(false);
            foreach (Animator a in Object.FindObjectsOfType<Animator>())
                foreach (string method in a.TakeEvents()) SendMessage(a.gameObject, method);
            Resume(true);
            foreach (Object o in destroyQueue.ToArray()) Remove(o);
            destroyQueue.Clear();
            Input.keys.Clear();
        }

        static void Remove(Object o)
        {
            GameObject go = o as GameObject;
            // A destroyed component is ignored here, while Unity removes it from its object;
            // OnDestroy is never sent either.
            if (go == null) return;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            objects.Remove(go);
            go.destroyed = true;
        }
    }
}
