// Stand-in for the Unity engine's objects and player loop (UnityEngine): it keeps every
// GameObject made and plays the engine's part for them, with no rendering. Engine is the
// stand-in's own: what the engine's player does each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Components of the objects active in the hierarchy, in the order the objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<T>().ToArray();
        }

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x._destroyed;
            bool yNull = ReferenceEquals(y, null) || y._destroyed;
            return xNull || yNull ? xNull == yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Components.Add(new RectTransform { gameObject = this });
            Engine.Objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)Components[0]; }
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Runs no engine message: the scene sets the serialized fields first.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Showing an object wakes at once the behaviours that become active for the first time.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Engine.Awake();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; set; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        /// <summary>
        /// Runs the routine to its first yield at once; a yielded WaitForSeconds resumes it once that
        /// much engine time has passed, anything else on the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                var wait = routine.Current as WaitForSeconds;
                Engine.After(wait == null ? 0 : wait.Seconds, () => StartCoroutine(routine));
            }
        }
    }

    public class Animator : Behaviour
    {
        private readonly List<(string State, float Time, string Method)> _events = new List<(string State, float Time, string Method)>();

        /// <summary>
        /// Gives the state an animation event: the method named is called on this object's
        /// behaviours that long after the state starts playing.
        /// </summary>
        public void AddEvent(string state, float time, string method)
        {
            _events.Add((state, time, method));
        }

        public void Play(string state)
        {
            foreach (var e in _events.Where(e => e.State == state))
            {
                Engine.After(e.Time, () =>
                {
                    foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>())
                    {
                        Engine.Send(behaviour, e.Method);
                    }
                });
            }
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Prints the clip it plays instead of sounding it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }

        public void Play()
        {
            if (!mute)
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();

        private static readonly List<Timer> Timers = new List<Timer>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> Messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        private static int _frame;

        private class Timer
        {
            public int Frame;
            public float Due;
            public Action Action;
        }

        /// <summary>
        /// One frame of the player loop: Awake for the behaviours newly active, Start for the enabled
        /// ones not started, Update for the enabled ones, then the coroutines and animation events
        /// that are due.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] keysUp)
        {
            _frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.KeysUp = keysUp;
            Awake();
            foreach (var behaviour in Behaviours())
            {
                if (IsRunning(behaviour) && !behaviour._started)
                {
                    behaviour._started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in Behaviours())
            {
                if (IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (var timer in Timers.Where(t => t.Frame < _frame && t.Due <= Time.time).ToList())
            {
                Timers.Remove(timer);
                timer.Action();
            }
        }

        /// <summary>
        /// Destroys every object, as unloading the scene does.
        /// </summary>
        public static void Clear()
        {
            foreach (var gameObject in Objects)
            {
                gameObject._destroyed = true;
                gameObject.Components.ForEach(c => c._destroyed = true);
            }
            Objects.Clear();
            Timers.Clear();
            Time.time = 0;
        }

        internal static void Awake()
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.gameObject.activeInHierarchy && !behaviour._awoken)
                {
                    behaviour._awoken = true;
                    Send(behaviour, "Awake");
                }
            }
        }

        internal static void After(float seconds, Action action)
        {
            Timers.Add(new Timer { Frame = _frame, Due = Time.time + seconds, Action = action });
        }

        /// <summary>
        /// Calls the method of that name with no parameters, private or public, where the behaviour has one.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string method)
        {
            var key = new KeyValuePair<Type, string>(behaviour.GetType(), method);
            MethodInfo found;
            if (!Messages.TryGetValue(key, out found))
            {
                for (var type = key.Key; type != typeof(MonoBehaviour) && found == null; type = type.BaseType)
                {
                    found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                Messages[key] = found;
            }
            if (found != null)
            {
                found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour._destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }
    }
}
