using System;

namespace SongsOfConquest.Common
{
    /// <summary>
    /// Invokes a delegate that may be unassigned.
    /// </summary>
    public static class ActionExtensions
    {
        public static void SafeInvoke<T>(this Action<T> action, T arg)
        {
            action?.Invoke(arg);
        }
    }
}
