// Stand-in for Unity's object model: Object (destroyed equals null), GameObject, Component,
// Behaviour, MonoBehaviour, ScriptableObject, and the serialization attributes the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float delay = 0) { Loop.Destroy(obj, delay); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A target that is not a root moves its whole root out of the scene here, while Unity
            // accepts only root objects and logs a warning for any other.
            go.transform.root.gameObject.scene = SceneManagement.SceneManager.Kept;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        /// <summary>
        /// Only components on active objects are searched, so asking for a GameObject or
        /// ScriptableObject type gives null here, while Unity also finds loaded objects of those
        /// types.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Loop.Objects)
                if (go && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c) && c) return c;
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Assets.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Assets.Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy as GameObject ? (copy as GameObject).transform : (copy as Component)?.transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool isPrefab;
        internal string scene;
        public int layer;
        /// <summary>
        /// Any string is accepted here, whereas Unity's tag property throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            isPrefab = Assets.Building;
            scene = SceneManagement.SceneManager.GetActiveScene().name;
            Loop.Register(this);
            AddComponent(typeof(Transform));
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !isPrefab && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (!was && activeInHierarchy) Loop.Activate(this);
            else if (was && !activeInHierarchy) Loop.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (components.Count > 0 && (type == typeof(Transform) || type == transform.GetType())) return transform;
            // Types named in a RequireComponent attribute are never added here, unlike Unity,
            // which adds them together with the component.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            if (c is Transform && components.Count > 0)
            {
                Transform old = (Transform)components[0];
                ((Transform)c).CopyFrom(old);
                components[0] = c;
            }
            else components.Add(c);
            Assets.FillDefaults(c);
            if (activeInHierarchy) Loop.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }
        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && c).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (!includeInactive && !selfActive) return found.ToArray();
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                Loop.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awakened;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
        public string tag { get { return owner.tag; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched as well here, while Unity's GetComponentInParent with
            // no argument skips components on inactive GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found && found != null) return found;
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (owner != null && owner.activeInHierarchy && awakened) Loop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Loop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Loop.StartCoroutine(this, (IEnumerator)Loop.Send(this, methodName), methodName);
        }
        public void StopCoroutine(string methodName) { Loop.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopCoroutine(Coroutine routine) { Loop.StopCoroutines(this, c => c == routine); }
        public void Invoke(string methodName, float time) { Loop.Invoke(this, () => Loop.Send(this, methodName), time); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
            Assets.FillDefaults(o);
            return o;
        }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(params Type[] types) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class CreateAssetMenu : Attribute { public string menuName { get; set; } public string fileName { get; set; } public int order { get; set; } }
}
