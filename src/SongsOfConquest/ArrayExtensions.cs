using System;

namespace SongsOfConquest
{
    /// <summary>
    /// Runs an action on each element of an array.
    /// </summary>
    public static class ArrayExtensions
    {
        public static void ForEach<T>(this T[] array, Action<T> action)
        {
            foreach (var item in array)
            {
                action(item);
            }
        }
    }
}
