// Stand-in for the Unity engine: components, scripts and their messages, transforms, the camera.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool live;   // taken in by the engine (woken)

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        // Each time its object becomes active.
        internal virtual void Enable() { }

        internal Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.live = false;
            copy.Fresh();
            return copy;
        }
        internal virtual void Fresh() { }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // Turning the behaviour off sends nothing in this stub, unlike Unity, which calls
                // OnDisable when an enabled behaviour on an active object is disabled; only
                // turning it back on while live and active sends OnEnable.
                if (value && live && gameObject.activeInHierarchy && this is MonoBehaviour m) m.Send("OnEnable", null);
            }
        }
        internal bool activeAndEnabled => on && gameObject.activeInHierarchy && !destroyed;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();
        bool awoken;
        internal bool started;

        internal override void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake", null);
            }
            if (enabled && !destroyed) Send("OnEnable", null);
        }

        internal override void Fresh() { awoken = false; started = false; }

        static MethodInfo Find(System.Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out MethodInfo method))
                messages[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method;
        }

        // Unity's messages are the scripts' own methods, found by name. An exception is logged, as
        // Unity logs it, and the frame goes on.
        internal object Send(string message, object value)
        {
            MethodInfo method = Find(GetType(), message);
            if (method == null) return null;
            try
            {
                return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Console.Error.WriteLine(GetType().Name + "." + message + ": " + e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Returns nothing here, unlike Unity, whose StartCoroutine returns a Coroutine object that
        /// a caller can yield on or pass to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, false);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName, null));

        // Runs the method after time seconds of scaled time; unlike a coroutine it is not stopped
        // when the object is deactivated.
        public void Invoke(string methodName, float time) => Engine.Start(this, Later(methodName, time), true);
        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName, null);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // The local position, rotation and scale stay as they are.
        public Transform parent
        {
            get => up;
            // Unlike Unity, whose parent setter keeps the world position, rotation and scale; so
            // setting a parent here moves the object in the world when the parent is not at the
            // origin.
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }
        public int childCount => children.Count;

        public Vector3 position
        {
            get => up == null ? localPosition : up.TransformPoint(localPosition);
            set => localPosition = up == null ? value : up.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }
        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return up == null ? q : up.TransformPoint(q);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(localRotation) * ((up == null ? p : up.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Divide(q.x, localScale.x), Divide(q.y, localScale.y), Divide(q.z, localScale.z));
        }
        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
            parent = other.up;
            other.parent = null;
            foreach (Transform child in other.children.ToArray()) child.parent = this;
        }

        internal override void Fresh()
        {
            up = null;
            children = new List<Transform>();
        }
    }

    public class RectTransform : Transform { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        // The active camera tagged MainCamera.
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }
}
