// Stand-in for the maker's engine library, Fennelia.Utilities: content profiles, local settings
// kept in PlayerPrefs, and the handle of a load. Not the library.
using System;
using UnityEngine;

namespace Fennelia.Utilities
{
    public enum ContentProfileType
    {
        Standard,
    }

    /// <summary>
    /// Settings kept on this machine.
    /// </summary>
    public interface ILocalSettings
    {
        bool GetBool(string key, bool defaultValue);
        void SetBool(string key, bool value);
    }

    /// <summary>
    /// Local settings kept in PlayerPrefs.
    /// </summary>
    public class UnityPlayerPrefs : ILocalSettings
    {
        public bool GetBool(string key, bool defaultValue) => PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;

        public void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    /// <summary>
    /// The result of a load; loading is immediate here, so Wait runs the callback at once.
    /// </summary>
    public class LoadHandle<T>
    {
        private readonly T _result;

        public LoadHandle(T result)
        {
            _result = result;
        }

        public void Wait(Action<T> callback)
        {
            callback(_result);
        }
    }
}
