// Stand-in for the maker's cartography renderer: it makes the three effect cameras and "draws" by
// reading every cell of the provider and its tile brushes, counting into the statistics. Nothing
// is rendered. Not the library.
using System;
using Fennelia.Cartography.Converter;
using Fennelia.Cartography.Effects;
using Fennelia.GameConfig;
using SongsOfConquest.Client;
using SongsOfConquest.Common.Map;
using Unity.Mathematics;

namespace Fennelia.Cartography
{
    /// <summary>
    /// What the rest of the game sees of the cartography.
    /// </summary>
    public interface ICartographyFacade
    {
        ShaderPropertyEffectCamera LightmapCamera { get; }
        ShaderPropertyEffectCamera LightmapGroundCamera { get; }
        ShaderPropertyEffectCamera DecalCamera { get; }
        ChunkStatistics Statistics { get; }
    }

    /// <summary>
    /// Draws the provider's map; the parameters passed null are not read.
    /// </summary>
    public class CartographyManager : ICartographyFacade, IDisposable
    {
        [Serializable]
        public class Settings
        {
            public int2 offset;
            public int4 padding;
        }

        private readonly ICartographyVisualProvider _provider;

        public CartographyManager(ICartographyVisualManifest manifest, CartographySettings cartographySettings,
            ICartographyVisualProvider provider, ICartographyProvider logicProvider, ICartographyConverter converter,
            IMinimapGeneratorProvider minimapProvider, Settings settings, IMapManager visualMap,
            SceneLoadingWaiter loadingWaiter, IGameConfig gameConfig)
        {
            _provider = provider;
            VisualMap = visualMap;
        }

        public IMapManager VisualMap { get; }

        public ShaderPropertyEffectCamera LightmapCamera { get; private set; }
        public ShaderPropertyEffectCamera LightmapGroundCamera { get; private set; }
        public ShaderPropertyEffectCamera DecalCamera { get; private set; }
        public ChunkStatistics Statistics { get; } = new ChunkStatistics();

        /// <summary>
        /// Cells and tile brushes read by the last draw.
        /// </summary>
        public int DrawnCells { get; private set; }
        public int DrawnBrushes { get; private set; }

        public void Initialize()
        {
            LightmapCamera = new ShaderPropertyEffectCamera(new ShaderPropertyEffectCamera.Settings(), "_CartographyLightmap");
            LightmapGroundCamera = new ShaderPropertyEffectCamera(new ShaderPropertyEffectCamera.Settings(), "_CartographyLightmapGround");
            DecalCamera = new ShaderPropertyEffectCamera(new ShaderPropertyEffectCamera.Settings(), "_CartographyDecal");
            Draw();
        }

        public void Reload(bool full)
        {
            Draw();
        }

        private void Draw()
        {
            Statistics.Clear();
            DrawnCells = 0;
            DrawnBrushes = 0;
            for (var x = 0; x < _provider.Width; x++)
            {
                for (var y = 0; y < _provider.Height; y++)
                {
                    var point = new int2(x, y);
                    var theme = _provider.GetTheme(point);
                    var type = _provider.GetType(point);
                    DrawnBrushes += _provider.GetTypeTileBrushes(theme, type).Length;
                    Statistics.Count(theme, type, _provider.GetDecoration(point));
                    DrawnCells++;
                }
            }
        }

        public void Tick()
        {
            LightmapCamera.Update();
            LightmapGroundCamera.Update();
            DecalCamera.Update();
        }

        public void Dispose()
        {
            LightmapCamera?.Dispose();
            LightmapGroundCamera?.Dispose();
            DecalCamera?.Dispose();
        }
    }
}
