// Host-only: not part of the engine. What the example host calls to play the engine's part: run a
// frame, press a key for the next frame, put an asset where Resources.Load finds it, set
// isPlaying, activate the scene it built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Drives the stand-in engine: frames, input, resources and the scene's root objects.
    /// </summary>
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        private static readonly List<(float due, MonoBehaviour owner, Action call)> _scheduled = new List<(float, MonoBehaviour, Action)>();
        private static List<(MonoBehaviour owner, IEnumerator routine)> _nextFrame = new List<(MonoBehaviour, IEnumerator)>();
        private static List<(MonoBehaviour owner, IEnumerator routine)> _endOfFrame = new List<(MonoBehaviour, IEnumerator)>();
        private static bool _sceneActive;

        /// <summary>
        /// Every line Debug wrote since the last Reset.
        /// </summary>
        public static readonly List<string> Logs = new List<string>();

        public static IReadOnlyList<GameObject> Roots => roots.ToList();

        public static bool IsPlaying
        {
            get => Application.isPlaying;
            set => Application.isPlaying = value;
        }

        /// <summary>
        /// Empties the scene, the resources, the settings, the clock and the logs.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            destroyQueue.Clear();
            resources.Clear();
            keysDown.Clear();
            _pressed.Clear();
            _scheduled.Clear();
            _nextFrame.Clear();
            _endOfFrame.Clear();
            PlayerPrefs.values.Clear();
            Logs.Clear();
            Time.time = 0;
            Application.isPlaying = true;
            _sceneActive = false;
        }

        /// <summary>
        /// Takes an object out of the scene, as a prefab or other asset that is only instantiated.
        /// </summary>
        public static GameObject MakeAsset(GameObject gameObject)
        {
            gameObject.transform.Detach();
            gameObject.inScene = false;
            return gameObject;
        }

        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        /// <summary>
        /// The key counts as pressed down during the next frame only.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            _pressed.Add(key);
        }

        /// <summary>
        /// Sends Awake and OnEnable to everything active that was built so far; from here on,
        /// changes send them at once.
        /// </summary>
        public static void ActivateScene()
        {
            _sceneActive = true;
            foreach (var root in Roots)
            {
                Sync(root);
            }
        }

        /// <summary>
        /// What the host did between frames belongs to the frame before, so what it destroyed is
        /// gone before this one starts.
        /// </summary>
        public static void RunFrame()
        {
            DestroyQueued();
            keysDown = _pressed;
            _pressed = new HashSet<KeyCode>();
            Time.time += FrameTime;

            var behaviours = Roots.SelectMany(x => x.GetComponentsInChildren<MonoBehaviour>(false)).ToList();
            foreach (var behaviour in behaviours.Where(x => !x.started))
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }

            foreach (var behaviour in behaviours.Where(x => x.started))
            {
                if (behaviour.isActiveAndEnabled)
                {
                    behaviour.Send("Update");
                }
            }

            var due = _scheduled.Where(x => x.due <= Time.time).ToList();
            _scheduled.RemoveAll(due.Contains);
            foreach (var call in due.Where(x => x.owner != null))
            {
                call.call();
            }

            Resume(ref _nextFrame);
            Resume(ref _endOfFrame);
            keysDown.Clear();
            DestroyQueued();
        }

        private static void DestroyQueued()
        {
            var destroyed = destroyQueue.ToList();
            destroyQueue.Clear();
            destroyed.ForEach(x => x.DestroyNow());
        }

        private static void Resume(ref List<(MonoBehaviour owner, IEnumerator routine)> waiting)
        {
            var resumed = waiting;
            waiting = new List<(MonoBehaviour, IEnumerator)>();
            foreach (var entry in resumed.Where(x => x.owner != null))
            {
                Step(entry.owner, entry.routine);
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            var more = false;
            Guard(() => more = routine.MoveNext());
            if (more)
            {
                (routine.Current is WaitForEndOfFrame ? _endOfFrame : _nextFrame).Add((owner, routine));
            }
        }

        /// <summary>
        /// As the engine does, an exception thrown by a script is logged and the frame goes on.
        /// </summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var inner = exception is System.Reflection.TargetInvocationException ? exception.InnerException : exception;
                Debug.LogError($"{inner.GetType().Name}: {inner.Message}");
            }
        }

        internal static void Schedule(float due, MonoBehaviour owner, Action call)
        {
            _scheduled.Add((due, owner, call));
        }

        /// <summary>
        /// Brings each script's Awake, OnEnable and OnDisable in line with whether it is active.
        /// </summary>
        internal static void Sync(GameObject gameObject)
        {
            if (!_sceneActive)
            {
                return;
            }

            foreach (var node in gameObject.transform.Tree())
            {
                var active = node.activeInHierarchy;
                foreach (var behaviour in node.components.OfType<MonoBehaviour>().ToArray())
                {
                    behaviour.Sync(active);
                }
            }
        }
    }
}
