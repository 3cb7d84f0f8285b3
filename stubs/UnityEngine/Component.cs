// Stand-in for the engine's components: Component, Behaviour, MonoBehaviour (messages, Invoke,
// coroutines), Transform and RectTransform. Not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    /// <summary>
    /// A component that can be enabled and disabled.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField]
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                EngineHost.Sync(gameObject);
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// A script: the engine sends Awake, OnEnable, Start, Update, OnDisable and OnDestroy by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private bool _awoken;
        private bool _onEnabled;
        internal bool started;

        internal void Sync(bool active)
        {
            if (active && !_awoken)
            {
                _awoken = true;
                Send("Awake");
            }

            var on = active && enabled;
            if (on != _onEnabled)
            {
                _onEnabled = on;
                Send(on ? "OnEnable" : "OnDisable");
            }
        }

        internal void SendDestroy()
        {
            if (_awoken)
            {
                Send("OnDestroy");
            }
        }

        internal void Send(string message)
        {
            var method = FindMethod(message);
            if (method != null)
            {
                EngineHost.Guard(() => method.Invoke(this, null));
            }
        }

        private MethodInfo FindMethod(string name)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (method != null)
                {
                    return method;
                }
            }

            return null;
        }

        /// <summary>
        /// Calls the parameterless method of that name once the delay has passed.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            var method = FindMethod(methodName);
            EngineHost.Schedule(Time.time + time, this, () => EngineHost.Guard(() => method.Invoke(this, null)));
        }

        /// <summary>
        /// Runs to the first yield at once; a WaitForEndOfFrame resumes it at the end of the frame,
        /// anything else in the next frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineHost.Step(this, routine);
            return new Coroutine();
        }
    }

    /// <summary>
    /// Position and place in the hierarchy; the position is the parent's plus the local one.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        [field: SerializeField]
        public Vector3 localPosition { get; set; }

        [field: SerializeField]
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            Detach();
            _parent = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else if (gameObject.inScene)
            {
                EngineHost.roots.Add(gameObject);
            }

            if (worldPositionStays)
            {
                position = world;
            }

            EngineHost.Sync(gameObject);
        }

        internal void Detach()
        {
            if (_parent == null)
            {
                EngineHost.roots.Remove(gameObject);
            }
            else
            {
                _parent.children.Remove(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public void SetAsFirstSibling()
        {
            if (_parent != null)
            {
                _parent.children.Remove(this);
                _parent.children.Insert(0, this);
            }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>
        /// This object and every object under it, parents first.
        /// </summary>
        internal List<GameObject> Tree()
        {
            var result = new List<GameObject> { gameObject };
            foreach (var child in children)
            {
                result.AddRange(child.Tree());
            }

            return result;
        }
    }

    /// <summary>
    /// A transform with the UI's anchors, pivot and size.
    /// </summary>
    public class RectTransform : Transform
    {
        [field: SerializeField]
        public Vector2 anchorMin { get; set; }

        [field: SerializeField]
        public Vector2 anchorMax { get; set; }

        [field: SerializeField]
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        [field: SerializeField]
        public Vector2 anchoredPosition { get; set; }

        [field: SerializeField]
        public Vector2 sizeDelta { get; set; }
    }
}
