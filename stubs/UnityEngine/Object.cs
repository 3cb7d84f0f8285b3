// Stand-in for the engine's UnityEngine.Object and GameObject: names, instantiation that copies a
// hierarchy with its components, deferred destruction and the engine's null check. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool isDestroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            var aMissing = a is null || a.isDestroyed;
            var bMissing = b is null || b.isDestroyed;
            return aMissing || bMissing ? aMissing && bMissing : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && isDestroyed;

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Instantiate(original, position, rotation, null);

        /// <summary>
        /// The rotation argument is ignored in this stub, whereas Unity also sets the copy's
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var copy = Instantiate(original, parent, false);
            (copy as GameObject ?? (copy as Component)?.gameObject).transform.position = position;
            return copy;
        }

        /// <summary>
        /// A GameObject (or a component's GameObject) is copied with its children and components;
        /// references inside the copied hierarchy point at the copies. Any other object is copied
        /// member-wise.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // This is a shallow copy, so arrays, lists and other referenced objects are shared
                // with the original. Unity instead copies the serialized data of the instantiated
                // object.
                var copy = (T)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            var root = CreateCopies(source, map);
            foreach (var pair in map.Where(x => x.Key is Component))
            {
                CopyFields(pair.Key, pair.Value, map);
            }

            root.name = source.name + "(Clone)";
            root.inScene = true;
            var world = source.transform.position;
            root.transform.SetParent(parent, false);
            if (worldPositionStays)
            {
                root.transform.position = world;
            }

            EngineHost.Sync(root);
            return (T)map[original];
        }

        private static GameObject CreateCopies(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false) { layer = source.layer };
            copy.active = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }

            foreach (var child in source.transform.children)
            {
                CreateCopies(child.gameObject, map).transform.SetParent(copy.transform, false);
            }

            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(NonSerializedAttribute)) && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map));
                    }
                }
            }
        }

        /// <summary>
        /// Serialized values as the engine copies them: runtime listeners and delegates are not
        /// serialized, so a copy starts without them.
        /// </summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                case string _:
                case ValueType _:
                    return value;
                case Object obj:
                    return map.TryGetValue(obj, out var mapped) ? mapped : obj;
                case Delegate _:
                    return null;
                case UnityEventBase _:
                    return Activator.CreateInstance(value.GetType());
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list:
                    var listCopy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                    {
                        listCopy.Add(CopyValue(item, map));
                    }
                    return listCopy;
                // Any other class is copied field by field here whether or not it is marked
                // Serializable. Unity serializes such a field only when its class is.
                default:
                    var copy = Activator.CreateInstance(value.GetType(), true);
                    CopyFields(value, copy, map);
                    return copy;
            }
        }

        /// <summary>
        /// Deferred to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            EngineHost.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            isDestroyed = true;
        }

        /// <summary>
        /// Components of active objects in the scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineHost.Roots.SelectMany(x => x.GetComponentsInChildren<T>(false)).ToArray();
    }

    /// <summary>
    /// A node of the scene: a transform (always a RectTransform here), components and children.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Attach(new RectTransform());
            if (inScene)
            {
                EngineHost.roots.Add(this);
            }
        }

        public Transform transform => (Transform)components[0];

        public int layer { get; set; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !isDestroyed &&
            (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This stub matches the name exactly, whereas Unity's Find also accepts a path of names
        /// separated by slashes.
        /// </summary>
        public static GameObject Find(string name) =>
            EngineHost.Roots.SelectMany(x => x.transform.Tree()).FirstOrDefault(x => x.name == name && x.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                EngineHost.Sync(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            EngineHost.Sync(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            transform.Tree().Where(x => includeInactive || x.activeInHierarchy).SelectMany(x => x.components.OfType<T>()).ToArray();

        /// <summary>
        /// This stub returns components from inactive parents too, whereas Unity's
        /// GetComponentInParent without arguments skips inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var current = transform; current != null; current = current.parent)
            {
                var component = current.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }

            return default(T);
        }

        internal override void DestroyNow()
        {
            if (isDestroyed)
            {
                return;
            }

            transform.Detach();
            var tree = transform.Tree();
            foreach (var behaviour in tree.SelectMany(x => x.components).OfType<MonoBehaviour>())
            {
                behaviour.Sync(false);
                behaviour.SendDestroy();
            }

            foreach (var gameObject in tree)
            {
                gameObject.isDestroyed = true;
                gameObject.components.ForEach(x => x.isDestroyed = true);
            }
        }
    }
}
