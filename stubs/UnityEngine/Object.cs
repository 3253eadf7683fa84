// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and scripts.
// Unity is not on these machines; this plain replacement runs the game's scripts the way Unity
// runs them, with only what the scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o == null); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Copies a game object (or a component's object) with its children and components.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            // The rotation argument is ignored here, while Unity gives the copy that rotation.
            copy.transform.localPosition = position;
            Engine.Activate(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Each copy keeps the source's name, unlike Unity, which adds "(Clone)" to the name of
            // the top copy.
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.SetParentLocal(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (Component component in source.components.ToArray())
            {
                if (component is Transform) continue;
                var made = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(made);
                map[component] = made;
            }
            foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Like Unity, only the serialized (public) fields are copied; references inside the copied
        // object are pointed at the copy.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Only public fields count here. Private [SerializeField] fields are left at their
            // defaults, and public [NonSerialized] fields are still copied, unlike Unity.
            foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = field.GetValue(from);
                if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                else if (value is Array array) value = array.Clone();
                field.SetValue(to, value);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T found) return found;
                foreach (Component component in go.components)
                {
                    if (component is T t && !component.destroyed) return t;
                }
            }
            return null;
        }

        /// <summary>Destroys at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null)) Engine.destroyQueue.Add(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : (GameObject)o;
            // A child object is kept by marking its root, whereas Unity accepts only root objects
            // here and warns otherwise.
            go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelfValue = true;
        internal bool keptOnLoad;
        internal bool isPrefab;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (value) Engine.Activate(this);
            else if (wasActive) Engine.StopCoroutinesBelow(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T t && !component.destroyed) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            Engine.Activate(this);
            return component;
        }

        public bool CompareTag(string value) { return tag == value; }

        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string value) { return gameObject.tag == value; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string methodName;
        internal MonoBehaviour owner;
        internal object waiting;
        internal long readyFrame;
        internal float readyTime;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        /// <summary>Starts the IEnumerator method of that name, private too; an unknown name is logged.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.Log("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == this && c.methodName == methodName) c.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines)
            {
                if (c.owner == this) c.done = true;
            }
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Vector3 localPosition { get { return local; } set { local = value; } }

        public Vector3 position
        {
            // The world position is the sum of the local positions up the chain, with the parents'
            // scale and rotation ignored, unlike Unity.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                SetParentLocal(value);
                position = world;
                if (value != null) Engine.Activate(gameObject);
            }
        }

        internal void SetParentLocal(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Transform GetChild(int index) { return children[index]; }
        public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
        public void Translate(Vector3 translation) { local += translation; }
    }
}
