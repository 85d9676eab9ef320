// Stand-in for the Unity engine: Object (with Unity's null) and GameObject.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Unity's null: a destroyed object equals null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;
        public override int GetHashCode() => base.GetHashCode();

        // The first one on an active object, in the order the objects were built.
        public static T FindObjectOfType<T>() where T : Object
        {
            // Unity promises no order among several matches; in this stub the order is fixed by
            // the order the objects were built.
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T found) return found;
            return null;
        }

        // Gone at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!Engine.toDestroy.Contains(obj)) Engine.toDestroy.Add(obj);
        }

        // An active copy of the prefab with its children and components; references inside the
        // copy point at the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(copies);
            foreach (Object o in copies.Values)
                if (o is Component c) Remap(c, copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Unity's clone keeps the original's active state, so an inactive prefab gives an
            // inactive clone; this stub always ends with an active copy, woken through SetActive.
            copy.activeSelf = false;
            copy.SetActive(true);
            return (T)copies[original];
        }

        static void Remap(Component c, Dictionary<Object, Object> copies)
        {
            for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && copies.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
                    else if (value is Object[] list)
                    {
                        var copy = (Object[])list.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if ((object)copy[i] != null && copies.TryGetValue(copy[i], out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform.
                if (transform != null) { t.CopyFrom(transform); components.Remove(transform); }
                transform = t;
                components.Insert(0, t);
            }
            else components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy)
            {
                foreach (Component c in components)
                    if (c is T t) found.Add(t);
                foreach (Transform child in transform.children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was == activeInHierarchy) return;
            foreach (GameObject g in Tree())
            {
                if (!value) Engine.Stop(g, false);
                else if (g.activeInHierarchy) g.Wake(true);
            }
        }

        // A script's message, called on every script of an active object; the host uses it to
        // deliver contacts (OnTriggerEnter2D, OnCollisionEnter2D, ...).
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && m.live) m.Send(methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag with no active match gives null here even when the tag is not defined, while
            // Unity throws for an undefined tag.
            foreach (GameObject go in Engine.objects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        // Awake and OnEnable for the scripts the engine has not taken in yet; with again, the
        // others start anew too (OnEnable; a body at rest, a particle system playing).
        internal void Wake(bool again)
        {
            foreach (Component c in components.ToArray())
                if (again ? c.live || Engine.running : !c.live)
                {
                    c.live = true;
                    c.Enable();
                }
        }

        internal List<GameObject> Tree()
        {
            var all = new List<GameObject> { this };
            foreach (Transform child in transform.children) all.AddRange(child.gameObject.Tree());
            return all;
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.components.Clear();
            copies[this] = copy;
            foreach (Component c in components)
            {
                Component k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
                copies[c] = k;
            }
            copy.transform = (Transform)copies[transform];
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copies).transform.parent = copy.transform;
            return copy;
        }
    }
}
