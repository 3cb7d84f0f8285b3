// Stand-in for the maker's weather and lighting renderer: the values the scripts set and read,
// with nothing rendered. Not the library.
using UnityEngine;

namespace Fennelia.AtmosphereNS
{
    /// <summary>
    /// Global weather and lighting values.
    /// </summary>
    public static class Atmosphere
    {
        public static float time;
        public static float thunder;
        public static float wind;
        public static float rain;
        public static Ambience ambience = new Ambience();
    }

    public class Ambience
    {
        public Color lightMapColor;
    }
}
