// Stand-in for the engine's statics (Application, Debug, Input, Time, PlayerPrefs), coroutine
// values and the attributes the scripts carry. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying { get; internal set; } = true;
    }

    /// <summary>
    /// Writes each line to standard output as it comes.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message?.ToString());
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        private static void Write(string line)
        {
            EngineHost.Logs.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
    }

    /// <summary>
    /// The clock; each frame of the host advances it by EngineHost.FrameTime.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }

        public static float realtimeSinceStartup => time;
    }

    /// <summary>
    /// Local settings, kept in memory here.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class Coroutine
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
