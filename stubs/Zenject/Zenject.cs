// Stand-in for Zenject, the dependency injection library: field injection from instance
// bindings, installers and a pool of prefab instances. Not the library.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class InjectAttribute : Attribute
    {
    }

    /// <summary>
    /// Holds one instance per bound type and fills [Inject] fields from them.
    /// </summary>
    public class DiContainer
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public void BindInstance<T>(T instance)
        {
            _instances[typeof(T)] = instance;
        }

        public T Resolve<T>() => (T)_instances[typeof(T)];

        /// <summary>
        /// Fills every [Inject] field, inherited private ones too; throws, naming the type, when
        /// a field's type is not bound.
        /// </summary>
        public void Inject(object injectable)
        {
            for (var type = injectable.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsDefined(typeof(InjectAttribute)))
                    {
                        continue;
                    }

                    if (!_instances.TryGetValue(field.FieldType, out var instance))
                    {
                        throw new InvalidOperationException($"Unable to resolve '{field.FieldType.Name}' while injecting into '{injectable.GetType().Name}'");
                    }

                    field.SetValue(injectable, instance);
                }
            }
        }
    }

    /// <summary>
    /// An installer kept as an asset.
    /// </summary>
    public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObject where TDerived : ScriptableObjectInstaller<TDerived>
    {
        public abstract void InstallBindings();
    }

    /// <summary>
    /// Spawns components of the injected prefab, reusing despawned ones first.
    /// </summary>
    public abstract class MonoMemoryPool<TParam1, TParam2, TValue> where TValue : Component
    {
        [Inject]
        private GameObject _prefab;

        private readonly Stack<TValue> _inactive = new Stack<TValue>();

        public TValue Spawn(TParam1 param1, TParam2 param2)
        {
            var item = _inactive.Count > 0 ? _inactive.Pop() : UnityEngine.Object.Instantiate(_prefab).GetComponent<TValue>();
            Reinitialize(param1, param2, item);
            return item;
        }

        public void Despawn(TValue item)
        {
            OnDespawned(item);
            _inactive.Push(item);
        }

        protected virtual void Reinitialize(TParam1 param1, TParam2 param2, TValue item)
        {
        }

        protected virtual void OnDespawned(TValue item)
        {
        }
    }
}
