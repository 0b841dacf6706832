// Stand-in for the game engine (UnityEngine): the object model. GameObjects, components and
// ScriptableObjects live here with the engine's null semantics, messages, activation, Destroy and
// Instantiate. It runs the scripts as the engine would, without rendering, physics or assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EngineStandIn;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] private string m_Name = string.Empty;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Destroys at once in this stub, so OnDisable and OnDestroy are sent and the object
        /// compares equal to null right away; Unity waits until after the current Update loop, and
        /// the object stays usable until then.
        /// </summary>
        public static void Destroy(Object obj) => Scene.Destroy(obj);

        /// <summary>
        /// Does nothing in this stub; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T Instantiate<T>(T original) where T : Object
            => (T)Cloner.Instantiate(original, null, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloner.Instantiate(original, null, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)Cloner.Instantiate(original, parent, position, rotation);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => (T)Cloner.Instantiate(original, parent, null, null);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_OutsideScene;
        [NonSerialized] private string m_Name;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool outsideScene)
        {
            m_Name = name;
            m_OutsideScene = outsideScene;
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            Scene.All.Add(this);
        }

        public override string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Accepts any string in this stub, unlike Unity, which throws when the tag is not defined
        /// in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public Transform transform => m_Transform;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        /// <summary>Active, in the scene and not destroyed: such an object's components get messages.</summary>
        internal bool IsLive => !m_Destroyed && activeInHierarchy && !Root.m_OutsideScene;

        internal GameObject Root => m_Transform.m_Parent == null ? this : m_Transform.m_Parent.gameObject.Root;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            var wasLive = IsLive;
            m_ActiveSelf = value;
            Scene.LivenessChanged(this, wasLive);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => AddComponent(type, null);

        internal Component AddComponent(Type type, Action<Component> beforeAwake)
        {
            if (type == typeof(Transform))
                return m_Transform;
            if (type == typeof(RectTransform))
                return m_Transform is RectTransform rect ? rect : ReplaceTransform();
            var component = (Component)Activator.CreateInstance(type, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            Serializer.Fill(component, 0);
            beforeAwake?.Invoke(component);
            if (IsLive && component is Behaviour behaviour)
                Scene.Awaken(behaviour);
            return component;
        }

        private RectTransform ReplaceTransform()
        {
            var old = m_Transform;
            var rect = new RectTransform
            {
                m_GameObject = this,
                m_Parent = old.m_Parent,
                localPosition = old.localPosition,
                localRotation = old.localRotation,
                localScale = old.localScale
            };
            rect.m_Children.AddRange(old.m_Children);
            foreach (var child in rect.m_Children)
                child.m_Parent = rect;
            if (old.m_Parent != null)
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rect;
            m_Components[0] = rect;
            m_Transform = rect;
            return rect;
        }

        public T GetComponent<T>()
        {
            foreach (var component in m_Components)
                if (!component.m_Destroyed && component is T found)
                    return found;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            foreach (var component in Collect(typeof(T), includeInactive))
                result.Add((T)(object)component);
            return result.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
            => Collect(type, includeInactive).ToArray();

        private List<Component> Collect(Type type, bool includeInactive)
        {
            var result = new List<Component>();
            Collect(type, includeInactive, result);
            return result;
        }

        private void Collect(Type type, bool includeInactive, List<Component> result)
        {
            foreach (var component in m_Components)
                if (!component.m_Destroyed && type.IsInstanceOfType(component))
                    result.Add(component);
            foreach (var child in m_Transform.m_Children)
                if (includeInactive || child.gameObject.m_ActiveSelf)
                    child.gameObject.Collect(type, includeInactive, result);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject.transform;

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

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_EnableSent;
        [NonSerialized] internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (m_Awoken && gameObject.IsLive)
                    Scene.SetEnableSent(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Scheduler.Start(this, routine);

        public void StopCoroutine(Coroutine routine) => Scheduler.Stop(routine);

        public void StopAllCoroutines() => Scheduler.StopAll(this);

        public void Invoke(string methodName, float time) => Scheduler.Invoke(this, methodName, time);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.Fill(instance, 0);
            Messages.Send(instance, "Awake");
            Messages.Send(instance, "OnEnable");
            return instance;
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
        [SerializeField] private Vector3 m_LocalPosition;
        [SerializeField] private Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] private Vector3 m_LocalScale = Vector3.one;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            var wasLive = gameObject.IsLive;
            m_Parent?.m_Children.Remove(this);
            m_Parent = newParent;
            newParent?.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            Scene.LivenessChanged(gameObject, wasLive);
        }

        public int childCount => m_Children.Count;

        public Transform GetChild(int index) => m_Children[index];

        public Transform Find(string path)
        {
            var current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.m_Children.Find(child => child.name == part);
                if (current == null)
                    return null;
            }
            return current;
        }

        /// <summary>Enumerates a copy, so children may be destroyed while iterating.</summary>
        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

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

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var scale = lossyScale;
            var local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
            => m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 m_AnchoredPosition;

        public Vector2 anchoredPosition
        {
            get { return m_AnchoredPosition; }
            set { m_AnchoredPosition = value; }
        }
    }
}
