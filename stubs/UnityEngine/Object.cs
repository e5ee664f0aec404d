// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform). Not Unity: only the members the scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string m_sName = "";
        [NonSerialized]
        internal bool m_bDestroyed;

        public virtual string name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        /// <summary>
        /// A destroyed object compares equal to null and converts to false, as in Unity.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object ? this == (Object)other : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.m_bDestroyed;
        }

        /// <summary>
        /// Copies the whole hierarchy of original's GameObject with every component's fields;
        /// references to objects inside the original point at the copy's own. Awake runs at once.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object obj in map.Values)
            {
                if (obj is MonoBehaviour)
                {
                    Engine.Awake((MonoBehaviour)obj);
                }
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.tag = source.tag;
            copy.m_bActive = source.m_bActive;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (source.transform is RectTransform)
            {
                ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            }
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.m_Components)
            {
                if (!(component is Transform))
                {
                    map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                }
            }
            foreach (Transform child in source.transform.m_Children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, which copies only public fields and fields marked
                    // SerializeField, this copies every field not marked NonSerialized, private
                    // ones included.
                    if ((field.Attributes & FieldAttributes.NotSerialized) == 0)
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value != null && value.GetType().IsClass && (value.GetType().Attributes & TypeAttributes.Serializable) != 0 && !(value is string) && !(value is Delegate))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        /// <summary>
        /// Every T on the active objects of the running scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Active<Component>().FindAll(c => c is T).ConvertAll(c => (T)(Object)c).ToArray();
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_bActive = true;
        internal bool m_bPrefab;
        Transform m_Transform;

        public string tag { get; set; }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        /// <summary>
        /// Joins the running scene. A RectTransform among the types becomes its transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tag = "Untagged";
            m_Transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Engine.Register(this);
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeInHierarchy
        {
            get { return m_bActive && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// In the running scene: not destroyed and not part of a prefab.
        /// </summary>
        internal bool inScene
        {
            get { return !m_bDestroyed && !m_Transform.root.gameObject.m_bPrefab; }
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, this only sets the flag, so no OnEnable or OnDisable runs on the
            // object's behaviours when it is shown or hidden.
            m_bActive = value;
        }

        internal Component Attach(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
            if (component is Collider)
            {
                Physics.g_Colliders.Add((Collider)component);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = Attach((Component)Activator.CreateInstance(componentType, true));
            if (component is MonoBehaviour)
            {
                Engine.Awake((MonoBehaviour)component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T && !component.m_bDestroyed)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Itself first, then its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                if (child.gameObject.m_bActive)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Unlike Unity, this compares the whole name, so a path with slashes finds nothing
            // instead of being followed down the hierarchy.
            return Engine.FindActive(go => go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.FindActive(go => go.tag == tag);
        }
    }

    public class Component : Object
    {
        [NonSerialized]
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        bool m_bEnabled = true;

        public bool enabled
        {
            get { return m_bEnabled; }
            // Unlike Unity, setting this only stores the flag and never calls OnEnable or
            // OnDisable.
            set { m_bEnabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool m_bAwoken;
        [NonSerialized]
        internal bool m_bStarted;

        /// <summary>
        /// Runs the routine up to its first yield now; the frames run the rest.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        [NonSerialized]
        internal readonly List<Transform> m_Children = new List<Transform>();
        Transform m_Parent;
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion world = m_LocalRotation;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                {
                    world = t.m_LocalRotation * world;
                }
                return world;
            }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
            {
                point = t.m_LocalPosition + t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, point);
            }
            return point;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 scale = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(scale.x == 0f ? 0f : local.x / scale.x, scale.y == 0f ? 0f : local.y / scale.y, scale.z == 0f ? 0f : local.z / scale.z);
        }

        /// <summary>
        /// Moves along the transform's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        /// <summary>
        /// Keeps the world position and rotation.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            // Unity also adjusts the local scale to keep the world scale, but here localScale is
            // left as it was, so a scaled new parent changes the child's world size.
            position = worldPosition;
            rotation = worldRotation;
        }

        public Transform FindChild(string name)
        {
            // Unlike Unity's Transform.Find, which also follows a path with slashes, this only
            // matches a direct child's exact name.
            return m_Children.Find(child => child.name == name);
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }
    }

    /// <summary>
    /// A UI object's transform: its position is its screen point in pixels.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
