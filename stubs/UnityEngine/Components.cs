// Stand-in for the Unity engine: animator, animation, audio, particles, renderer and UI components.
// Each records what was asked of it, so the screen and the tests can read it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, string> events = new Dictionary<string, string>();
        readonly List<string> pending = new List<string>();

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetInteger(string name, int value) => ints[name] = value;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was && events.ContainsKey(name)) pending.Add(name);
        }

        /// <summary>Stands for a clip event of the animator controller: when the bool turns true, the
        /// method is called on this object's components after that frame's Update.</summary>
        public void AddEvent(string boolName, string method) => events[boolName] = method;

        /// <summary>The bools that are set, in the order they were first used.</summary>
        public IEnumerable<string> SetBools => bools.Where(b => b.Value).Select(b => b.Key);

        internal List<string> TakeEvents()
        {
            List<string> due = pending.Where(GetBool).Select(b => events[b]).ToList();
            pending.Clear();
            return due;
        }
    }

    public class Animation : Behaviour
    {
        public readonly List<string> played = new List<string>();
        public bool Play(string clip) { played.Add(clip); return true; }
    }

    public class AudioSource : Behaviour
    {
        public int playCount;
        public void Play() => playCount++;
    }

    public class ParticleSystem : Component
    {
        public int emitted, clears;
        public void Clear() => clears++;
        public void Emit(int count) => emitted += count;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        /// <summary>Calls each listener; an exception is written to standard error, as Unity logs it.</summary>
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray())
            {
                try { a(); }
                catch (System.Exception e) { System.Console.Error.WriteLine(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
