// Stand-in for the maker's cartography manifest asset: themes with their types' tile brushes and
// textures, the settings, and texture arrays built from the themes. Not the library.
using System;
using System.Linq;
using UnityEngine;

namespace Fennelia.Cartography
{
    /// <summary>
    /// The themes that the cartography draws with.
    /// </summary>
    public interface ICartographyVisualManifest
    {
        CartographyTheme[] AllThemes { get; }

        CartographyTheme GetTheme(byte theme);
    }

    [Serializable]
    public class CartographyTheme
    {
        public string Name;
        public Texture2D TerrainTexture;
        public Texture2D WaterTexture;
        public Texture2D RoadTexture;
        public CartographyThemeType[] Types;

        public CartographyThemeType GetType(byte type) => Types[type];
    }

    [Serializable]
    public class CartographyThemeType
    {
        public TileBrush[] TileBrushes;
    }

    [Serializable]
    public class CartographySettings
    {
        public int Type;
        public CartographyLayerSettings Terrain = new CartographyLayerSettings();
        public CartographyLayerSettings Water = new CartographyLayerSettings();
        public CartographyLayerSettings Roads = new CartographyLayerSettings();
    }

    [Serializable]
    public class CartographyLayerSettings
    {
        public Texture2DArray TextureArray;
    }

    /// <summary>
    /// The manifest asset.
    /// </summary>
    public class CartographyManifest : ScriptableObject, ICartographyVisualManifest
    {
        [SerializeField]
        private CartographySettings _settings = new CartographySettings();
        [SerializeField]
        private CartographyTheme[] _themes = new CartographyTheme[0];

        public CartographySettings Settings => _settings;

        public CartographyTheme[] AllThemes => _themes;

        public CartographyTheme GetTheme(byte theme) => _themes[theme];

        public Texture2DArray CreateTerrainTextureArray() => CreateTextureArray(x => x.TerrainTexture);

        public Texture2DArray CreateWaterTextureArray() => CreateTextureArray(x => x.WaterTexture);

        /// <summary>
        /// The stand-in keeps no colour space, so linear changes nothing here.
        /// </summary>
        public Texture2DArray CreateRoadTextureArray(bool linear) => CreateTextureArray(x => x.RoadTexture);

        /// <summary>
        /// One slice per theme that has the texture, sized as the first of them.
        /// </summary>
        private Texture2DArray CreateTextureArray(Func<CartographyTheme, Texture2D> select)
        {
            var textures = _themes.Select(select).Where(x => x != null).ToArray();
            var first = textures.FirstOrDefault();
            return new Texture2DArray(first?.width ?? 0, first?.height ?? 0, textures.Length);
        }
    }
}
