// Stand-in for the game engine (UnityEngine, UnityEngine.UI, UnityEngine.Events, UnityEngine.AI):
// the built-in components and assets the scripts use, holding their state without rendering,
// sound, physics or path finding.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private readonly Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => m_Pixels[y * width + x] = color;

        public Color GetPixel(int x, int y) => m_Pixels[y * width + x];

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_BlocksRaycasts = true;
        [SerializeField] private bool m_Interactable = true;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] private bool m_Playing;

        /// <summary>
        /// Stays true until Stop; in Unity it turns false when a clip ends.
        /// </summary>
        public bool isPlaying => m_Playing;

        public void Play() => m_Playing = true;

        public void Stop() => m_Playing = false;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private int m_Emitted;

        public bool isPlaying => m_Playing;

        /// <summary>Every particle emitted so far.</summary>
        public int particleCount => m_Emitted;

        public void Play() => m_Playing = true;

        public void Stop() => m_Playing = false;

        public void Emit(int count) => m_Emitted += count;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        /// <summary>
        /// Any name is stored here; Unity sets only parameters the controller defines and warns on
        /// others.
        /// </summary>
        public void SetFloat(string name, float value) => m_Parameters[name] = value;
        public float GetFloat(string name) => m_Parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetBool(string name, bool value) => m_Parameters[name] = value;
        public bool GetBool(string name) => m_Parameters.TryGetValue(name, out var v) && v is bool b && b;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>A curve through its keys, linear between them and flat beyond them.</summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Keys;

        public AnimationCurve() : this(new Keyframe[0])
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys;
        }

        public float Evaluate(float time)
        {
            if (m_Keys == null || m_Keys.Length == 0)
                return 0f;
            if (time <= m_Keys[0].time)
                return m_Keys[0].value;
            for (var i = 1; i < m_Keys.Length; i++)
                if (time <= m_Keys[i].time)
                {
                    var from = m_Keys[i - 1];
                    var to = m_Keys[i];
                    return Mathf.Lerp(from.value, to.value, (time - from.time) / (to.time - from.time));
                }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] private List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Calls.Add(call);

        public void Invoke()
        {
            foreach (var call in m_Calls.ToArray())
                call();
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>An agent on an open plane: it heads straight for its destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        [SerializeField] private float m_Speed = 3.5f;
        [SerializeField] private float m_StoppingDistance;
        [NonSerialized] private bool m_HasPath;
        [NonSerialized] private Vector3 m_Destination;

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public float stoppingDistance
        {
            get { return m_StoppingDistance; }
            set { m_StoppingDistance = value; }
        }

        public bool isStopped { get; set; }

        /// <summary>
        /// Always false here; in Unity it is true while a new path is still being computed.
        /// </summary>
        public bool pathPending => false;

        public bool hasPath => m_HasPath;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public float remainingDistance => m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f;

        public Vector3 desiredVelocity
            => !enabled || isStopped || !m_HasPath || remainingDistance <= m_StoppingDistance
                ? Vector3.zero
                : (m_Destination - transform.position).normalized * m_Speed;
    }
}
