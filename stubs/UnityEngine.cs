// Stand-in for the Unity engine's core (UnityEngine): objects, components, transforms and the
// player loop, with the host-side calls (frames, clicks, collisions, triggers) that the engine
// and a player's finger would make. No registry serves the engine; this is only what the game's
// scripts call, working for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;

        public virtual string name { get => _name; set => _name = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // As in the engine, a destroyed object counts as null.
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other) || other == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Takes effect at once here, while Unity waits until the end of the frame. No OnDestroy is
        /// sent, and a destroyed component stays in its object's component list, so GetComponent
        /// still finds it; Unity removes it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Host.Destroy(go);
            else if (obj is Component c) Host.Disable(c, true);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target is Component c ? c.gameObject : (GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            // Every object made here gets a RectTransform, where Unity's GameObject constructor
            // gives a plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            // Awake waits for the next frame's Wake pass here. Unity calls Awake, and then
            // OnEnable, inside AddComponent when the object is active.
            Host.toAwake.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>
        /// Components on inactive children are included here, while Unity's form without
        /// includeInactive leaves inactive objects out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>
        /// Only deactivation reaches scripts: OnDisable goes to awoken, enabled MonoBehaviours
        /// through Host.Disable. Reactivating sends no OnEnable, where Unity would send one.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf && !value && activeInHierarchy)
            {
                foreach (var c in GetComponentsInChildren<Behaviour>()) Host.Disable(c, false);
            }
            activeSelf = value;
        }

        /// <summary>Finds an active object by name, as the engine does.</summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag here: changing it sends neither OnEnable nor OnDisable, as Unity would. It
        /// only filters which behaviours the host calls.
        /// </summary>
        public bool enabled { get; set; } = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.now + time));
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        public bool IsInvoking(string methodName) => Host.invokes.Any(i => i.owner == (object)this && i.method == methodName);
        public void StartCoroutine(IEnumerator routine) => Host.Step(new Host.Routine { owner = this, body = routine });
        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Sets the parent without moving the local position (the host builds at the origin).</summary>
        public Transform parent
        {
            get => _parent;
            // The local position is kept, unlike Unity's parent setter, which keeps the world
            // position.
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // localScale is ignored, so a scaled parent does not stretch its children's positions
            // as it does in Unity.
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime => Host.FrameTime;
        public static float fixedDeltaTime => Host.FrameTime;
        public static float time => (float)Host.now;
    }

    public static class Debug
    {
        /// <summary>The engine's log: written to standard error, apart from what a player sees.</summary>
        public static void Log(object message) => Console.Error.WriteLine("[log] " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("[browser] would open " + url + " (no store here)");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>
    /// The host side of the stand-in: the player loop and what a finger or the physics engine would
    /// deliver. Each frame lasts 0.02 s and is also one fixed step.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        internal static double now;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> toAwake = new List<Component>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static List<Action> later = new List<Action>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
        }

        /// <summary>Runs an action on the next frame, as the engine delivers an SDK's callback.</summary>
        internal static void Later(Action action) => later.Add(action);

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void Wait(float seconds) => RunFrames((int)Math.Round(seconds / FrameTime));

        static void Frame()
        {
            now += FrameTime;
            var due = later;
            later = new List<Action>();
            Wake();
            due.ForEach(a => a());
            Send(Running(), "FixedUpdate");
            foreach (var body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Rigidbody2D>().ToList())
            {
                body.velocity += Physics2D.gravity * FrameTime;
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0f) * FrameTime;
            }
            Send(Running(), "Update");
            foreach (var i in invokes.Where(i => i.due <= now + 1e-6).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            foreach (var r in routines.Where(r => r.due <= now + 1e-6).ToList())
            {
                if (routines.Remove(r) && r.owner && r.owner.gameObject.activeInHierarchy) Step(r);
            }
            LeanTween.Advance(FrameTime);
        }

        /// <summary>Awake for every new component on an active object, then Start for each before its first update.</summary>
        static void Wake()
        {
            toAwake.RemoveAll(c => !c);
            foreach (var c in toAwake.Where(c => c.gameObject.activeInHierarchy).ToList())
            {
                if (!toAwake.Remove(c) || !c) continue;
                if (c is Behaviour b) b.awoken = true;
                Send(c, "Awake");
            }
            foreach (var b in Running(false).Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        static List<MonoBehaviour> Running(bool started = true) => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken && (b.started || !started)).ToList();

        static void Send(List<MonoBehaviour> targets, string message)
        {
            foreach (var b in targets.Where(b => b && b.gameObject.activeInHierarchy)) Send(b, message);
        }

        /// <summary>Calls a message method found by name, whatever its access; an error is logged and play goes on.</summary>
        static void Send(Component target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("[error] " + target.name + "." + message + ": " + e.InnerException);
            }
        }

        internal static void Step(Routine routine)
        {
            if (!routine.body.MoveNext()) return;
            routine.due = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        internal static void Disable(Component c, bool destroy)
        {
            if (c is MonoBehaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy && !c.destroyed) Send(b, "OnDisable");
            if (destroy) c.destroyed = true;
        }

        internal static void Destroy(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
            foreach (var c in go.components) Disable(c, true);
            go.destroyed = true;
            objects.Remove(go);
        }

        static bool Reaches(GameObject go) =>
            go && go.activeInHierarchy && go.components.OfType<Collider2D>().Any(c => c.enabled);

        static void Deliver(GameObject go, string message, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList()) Send(b, message, arg);
        }

        /// <summary>A finger on the object: OnMouseDown only while it has an enabled collider.</summary>
        public static bool Click(GameObject go)
        {
            if (!Reaches(go)) return false;
            Deliver(go, "OnMouseDown", null);
            return true;
        }

        /// <summary>The physics engine's report of two colliders touching, only while both are enabled.</summary>
        public static bool Collide(GameObject a, GameObject b)
        {
            // Unlike Unity's physics, no Rigidbody2D is needed, and neither this nor Trigger
            // checks whether a collider is a trigger.
            if (!Reaches(a) || !Reaches(b)) return false;
            Deliver(a, "OnCollisionEnter2D", new Collision2D(b));
            Deliver(b, "OnCollisionEnter2D", new Collision2D(a));
            return true;
        }

        /// <summary>An object entering a trigger collider, only while both colliders are enabled.</summary>
        public static bool Trigger(GameObject a, GameObject b)
        {
            if (!Reaches(a) || !Reaches(b)) return false;
            Deliver(a, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
            Deliver(b, "OnTriggerEnter2D", a.GetComponent<Collider2D>());
            return true;
        }

        /// <summary>A new app session: every object, pending call, tween, saved setting and ad gone.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Destroy);
            toAwake.Clear();
            invokes.Clear();
            routines.Clear();
            later.Clear();
            LeanTween.Clear();
            PlayerPrefs.prefs.Clear();
            GoogleMobileAds.Api.AdNetwork.Reset();
            AudienceNetwork.AdNetwork.NoFill = false;
            now = 0;
        }
    }
}
