using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// The map's cells, by position.
    /// </summary>
    public interface IMap
    {
        int Width { get; }
        int Height { get; }

        void SetTheme(Vector2Int position, byte value);
        void SetType(Vector2Int position, byte value);
    }

    /// <summary>
    /// The editable map that the cartography draws; Apply hands the changes on.
    /// </summary>
    public interface IMapManager : IMap
    {
        void Apply(bool redraw = true);
    }
}
