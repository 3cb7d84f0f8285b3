// Stand-in for the maker's cartography library: terrain types, decorations, brushes, the provider
// interfaces (only what is called through them) and the converter. Not the library.
using System;
using Unity.Mathematics;
using UnityEngine;

namespace Fennelia.Cartography
{
    public enum CartographyTypes
    {
        Deep,
        Desert,
        Dry,
        Grass,
        Lush,
    }

    /// <summary>
    /// Decoration values; 0 is a cell without decoration.
    /// </summary>
    public enum CartographyDecorations
    {
        TreeDes = 1,
        TreeSpc,
        Rock,
        Light,
    }

    public class TileBrush : ScriptableObject
    {
    }

    public class ChunkBrush : ScriptableObject
    {
    }

    public class WorldBrush : ScriptableObject
    {
    }

    public struct MinimapTile
    {
    }

    /// <summary>
    /// The cells of a map.
    /// </summary>
    public interface ICartographyProvider
    {
        int Width { get; }
        int Height { get; }

        byte GetTheme(int2 point);
        byte GetType(int2 point);
        byte GetDecoration(int2 point);
    }

    /// <summary>
    /// The cells of a map and the brushes that draw them.
    /// </summary>
    public interface ICartographyVisualProvider : ICartographyProvider
    {
        TileBrush[] GetTypeTileBrushes(byte theme, byte type);
    }

    public interface IMinimapGeneratorProvider
    {
    }

    public static class VectorExtensions
    {
        public static int2 ToInt2(this Vector2Int value) => new int2(value.x, value.y);
    }
}

namespace Fennelia.Cartography.Converter
{
    public interface ICartographyConverter : IDisposable
    {
    }

    /// <summary>
    /// Converts a provider's cells for the given cartography type.
    /// </summary>
    public class CartographyConverter : ICartographyConverter
    {
        public CartographyConverter(int type, ICartographyProvider provider)
        {
        }

        public void Dispose()
        {
        }
    }
}
