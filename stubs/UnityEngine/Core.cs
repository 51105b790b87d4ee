// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => destroyed ? "null" : $"{name} ({GetType().FullName})";

        /// <summary>
        /// Clones a GameObject with its children, or a component's GameObject (returning the matching
        /// component), or any other object, copying serialized fields the Unity way.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original);

        /// <summary>
        /// Removes the object at once (a GameObject with its children); its coroutines stop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            // Unity defers destruction to the end of the current frame. In this stub, the object,
            // its children and their behaviours are gone before Destroy returns, so a check later
            // in the same frame already sees null.
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parentRef?.children.Remove(gameObject.transform);
                gameObject.DestroyTree();
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                if (component is MonoBehaviour behaviour)
                    Engine.behaviours.Remove(behaviour);
            }
            else
                obj.destroyed = true;
            Engine.StopOrphanCoroutines();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject == null)
                return;
            if (gameObject.transform.parent != null)
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
            else
                gameObject.SetKeep(true);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parentRef == null || transform.parentRef.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Engine.ActivationChanged(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adding a RectTransform replaces the plain Transform, keeping parent and children. Outside a scene
        /// build, a MonoBehaviour added to an active object gets Awake before this returns.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
                SwapTransform(new RectTransform());
            if (typeof(Transform).IsAssignableFrom(type))
                return transform;
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is MonoBehaviour behaviour && !Engine.building && activeInHierarchy)
                Engine.Awake(behaviour);
            return component;
        }

        /// <summary>
        /// The first component of the type, or implementing the interface, or null.
        /// </summary>
        public T GetComponent<T>() => GetComponent(typeof(T)) is T component ? component : default;
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// The first active object of that name, depth-first over the roots in creation order.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Roots().Select(root => Find(root.transform, name)).FirstOrDefault(found => found != null);

        /// <summary>
        /// Unity follows a name containing '/' as a path through the hierarchy. This stub only
        /// compares each object's whole name with the given string.
        /// </summary>
        static GameObject Find(Transform transform, string name)
        {
            if (!transform.gameObject.activeSelf)
                return null;
            if (transform.gameObject.name == name)
                return transform.gameObject;
            return transform.children.Select(child => Find(child, name)).FirstOrDefault(found => found != null);
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
        }

        internal void SwapTransform(Transform next)
        {
            Transform old = transform;
            next.owner = this;
            next.CopyFrom(old);
            next.parentRef = old.parentRef;
            next.children.AddRange(old.children);
            foreach (Transform child in next.children)
                child.parentRef = next;
            if (old.parentRef != null)
                old.parentRef.children[old.parentRef.children.IndexOf(old)] = next;
            components[0] = next;
            old.destroyed = true;
        }

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(child => child.gameObject.Tree()).Prepend(this);

        internal void SetKeep(bool value)
        {
            foreach (GameObject gameObject in Tree())
                gameObject.keep = value;
        }

        internal void DestroyTree()
        {
            foreach (GameObject gameObject in Tree().ToList())
            {
                gameObject.destroyed = true;
                foreach (Component component in gameObject.components)
                    component.destroyed = true;
                Engine.behaviours.RemoveAll(behaviour => behaviour.owner == gameObject);
                Engine.objects.Remove(gameObject);
                Engine.ForgetColliders(gameObject);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Gets the messages Awake, Start, OnApplicationPause(bool) and OnTriggerEnter2D(Collider2D), found by
    /// reflection, and runs coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopAllCoroutines() => Engine.StopCoroutines(coroutine => coroutine.owner == this);
    }

    /// <summary>
    /// Positions are local only: there is no world space, so worldPositionStays changes nothing.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        public Transform parent { get => parentRef; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(parent, parentRef))
                return;
            parentRef?.children.Remove(this);
            parentRef = parent;
            if (parent != null)
            {
                parent.children.Add(this);
                gameObject.SetKeep(parent.gameObject.keep);
            }
            Engine.ActivationChanged(gameObject);
        }

        public void SetAsFirstSibling()
        {
            if (parentRef == null)
                return;
            parentRef.children.Remove(this);
            parentRef.children.Insert(0, this);
        }

        internal virtual void CopyFrom(Transform other)
        {
            localScale = other.localScale;
            localEulerAngles = other.localEulerAngles;
        }
    }

    /// <summary>
    /// Pivot (0.5, 0.5) and fixed anchors: the rect is sizeDelta centred on anchoredPosition.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        public Vector2 offsetMin
        {
            get => anchoredPosition - sizeDelta * 0.5f;
            set
            {
                Vector2 change = value - offsetMin;
                sizeDelta -= change;
                anchoredPosition += change * 0.5f;
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + sizeDelta * 0.5f;
            set
            {
                Vector2 change = value - offsetMax;
                sizeDelta += change;
                anchoredPosition += change * 0.5f;
            }
        }

        /// <summary>
        /// The sum of anchoredPosition over this and its RectTransform parents.
        /// </summary>
        internal Vector2 canvasPosition => parent is RectTransform rectParent ? rectParent.canvasPosition + anchoredPosition : anchoredPosition;

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform rectOther)
            {
                anchoredPosition = rectOther.anchoredPosition;
                sizeDelta = rectOther.sizeDelta;
            }
        }
    }

    /// <summary>
    /// Instantiate: copies public and [SerializeField] fields; references into the original's hierarchy
    /// point at the clone's matching part; [Serializable] classes and structs, arrays and lists are copied
    /// member-wise, never shared; fields of other types keep the clone's own initial value.
    /// </summary>
    static class Cloner
    {
        internal static Object Clone(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name + "(Clone)";
                CopyFields(original, copy, map);
                return copy;
            }
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CloneTree(source, null, map, pairs);
            root.name = source.name + "(Clone)";
            foreach ((Component from, Component to) in pairs)
                CopyFields(from, to, map);
            Engine.ActivationChanged(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject clone = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            if (source.transform is RectTransform)
                clone.SwapTransform(new RectTransform());
            clone.transform.CopyFrom(source.transform);
            if (parent != null)
            {
                clone.transform.parentRef = parent;
                parent.children.Add(clone.transform);
            }
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component component in source.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.Attach(copy);
                map[component] = copy;
                pairs.Add((component, copy));
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, clone.transform, map, pairs);
            return clone;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object) && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField))) && Serialized(field.FieldType))
                        field.SetValue(to, Copy(field.GetValue(from), map));
        }

        /// <summary>
        /// Unity leaves out structs without [Serializable] and library structs it cannot serialize,
        /// such as DateTime. This stub copies every value type.
        /// </summary>
        static bool Serialized(Type type) =>
            type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
            || (type.IsArray ? Serialized(type.GetElementType()) : IsList(type) ? Serialized(type.GetGenericArguments()[0]) : IsCustom(type));

        static bool IsList(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsCustom(Type type) =>
            type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type)
            && !(type.Namespace ?? "").StartsWith("System");

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // In this stub, a null field of a [Serializable] class stays null in the clone.
                // Unity's serializer has no null for such classes and gives the clone a new
                // instance instead.
                case null: return null;
                case Object reference: return map.TryGetValue(reference, out Object mapped) ? mapped : reference;
                case string _: return value;
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(Copy(array.GetValue(i), map), i);
                    return arrayCopy;
            }
            // The copy keeps the value's runtime type. Without [SerializeReference], Unity stores
            // a custom class as its declared field type, so the fields of a derived class are
            // lost.
            Type type = value.GetType();
            if (IsList(type))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    listCopy.Add(Copy(item, map));
                return listCopy;
            }
            if (!IsCustom(type))
                return value;
            // A boxed struct is already a copy; a class is made with its parameterless constructor if it has one.
            object copy = type.IsValueType ? value
                : type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
