using System;
using System.Linq;
using Fennelia.AtmosphereNS;
using Fennelia.Cartography;
using Fennelia.Cartography.Effects;
using SongsOfConquest.Client;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Tools.Cartography;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static Example.Kit;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Two themes of five types, each type with two tile brushes; the second theme has no road
        /// texture.
        /// </summary>
        public static CartographyManifest CartographyManifest() =>
            Asset<CartographyManifest>("Cartography Manifest", "_themes", new[] { "Temperate", "Arid" }.Select((name, i) => new CartographyTheme
            {
                Name = name,
                TerrainTexture = Texture($"{name} Terrain", 32, 32),
                WaterTexture = Texture($"{name} Water", 32, 32),
                RoadTexture = i == 0 ? Texture($"{name} Road", 32, 32) : null,
                Types = Enumerable.Range(0, 5).Select(x => new CartographyThemeType { TileBrushes = new[] { Asset<TileBrush>("Brush A"), Asset<TileBrush>("Brush B") } }).ToArray(),
            }).ToArray());

        /// <summary>
        /// The debug renderer over a map of that size; out of play mode it starts with editor
        /// rendering off and turns it on once the scene is active, as the inspector would.
        /// </summary>
        private static Func<DiContainer, Action> Cartography(bool withManifest, int width, int height, bool playing) => container =>
        {
            // This is set before the renderer is added, so any setup that checks the mode sees the
            // requested one.
            EngineHost.IsPlaying = playing;
            // Theme 1 is Arid, the theme with no road texture, so the road texture array may be
            // null when printed.
            var renderer = Add<CartographyDebugRenderer>(Node("Cartography Debug Renderer"),
                "_manifest", withManifest ? CartographyManifest() : null,
                "_size", new int2(width, height),
                "_areaOfInterestSize", new int2(8, 8),
                "_theme", (byte)1,
                "_type", (byte)3,
                "_renderInEditor", playing);
            return () => Set(renderer, "_renderInEditor", true);
        };

        private static Action EffectCamera(DiContainer container)
        {
            // Set before the camera is built. The camera inherits its colour from Atmosphere,
            // which the Runner resets on each run.
            Atmosphere.ambience.lightMapColor = new Color(0.2f, 0.4f, 0.6f);
            Add<CartographyPropertyEffectCamera>(Node("Effect Camera"),
                "_shaderPropertyName", "_CartographyLightmap",
                "_inheritColorFromAtmosphere", true,
                "_settings", new ShaderPropertyEffectCamera.Settings());
            return null;
        }

        /// <summary>
        /// The visualizers over a manager that drew a known 4x4 map: theme 0 on the two left
        /// columns, theme 1 on the two right ones.
        /// </summary>
        private static Action CartographyVisualizers(DiContainer container)
        {
            var manifest = CartographyManifest();
            // The width is 4 and there are 16 cells, so the height is 4, with index y * 4 + x.
            // Each row of themes reads 0, 0, 1, 1.
            var map = new TestMap(4,
                new byte[] { 0, 0, 1, 1, 0, 0, 1, 1, 0, 0, 1, 1, 0, 0, 1, 1 },
                new byte[] { 0, 3, 1, 2, 0, 3, 1, 2, 0, 4, 1, 1, 0, 4, 1, 1 },
                new byte[] { 1, 0, 0, 3, 1, 0, 0, 3, 2, 0, 4, 0, 0, 0, 0, 0 });
            // The map is passed twice, once for each interface TestMap implements.
            var manager = new CartographyManager(manifest, manifest.Settings, map, null, null, null, new CartographyManager.Settings(), map, new SceneLoadingWaiter(), null);
            // Initialized before binding, so the visualizers see a manager that has already drawn.
            manager.Initialize();
            // Bound before the installer runs and components are injected, so the visualizers'
            // injection finds this manager and manifest.
            container.BindInstance<ICartographyFacade>(manager);
            container.BindInstance<ICartographyVisualManifest>(manifest);

            var canvas = Node("Cartography Visualizers");
            var cameras = Node("Effect Camera Visualizer", canvas);
            var panel = Node("Effect Camera Panel", cameras);
            Add<CartographyPropertyEffectCameraVisualizer>(cameras,
                "_container", panel,
                "_lightmap", Add<RawImage>(Node("Lightmap", panel)), "_lightmapData", Text("Lightmap Data", panel),
                "_lightmapGround", Add<RawImage>(Node("Lightmap Ground", panel)), "_lightmapGroundData", Text("Lightmap Ground Data", panel),
                "_decal", Add<RawImage>(Node("Decal", panel)), "_decalData", Text("Decal Data", panel));

            var sound = Node("Sound Visualizer", canvas);
            var faction = Node("Faction Panel", sound);
            var bar = Node("Bar", faction);
            // The bar is the faction panel's prefab, and the panel is the sound visualizer's
            // prefab. Both prefabs stay in the scene and are printed.
            Add<CartographySoundVisualizerBar>(bar, "_label", Text("Label", bar), "_image", Image("Fill", bar));
            Add<CartographySoundVisualizerFaction>(faction, "_barPrefab", bar.GetComponent<CartographySoundVisualizerBar>(), "_header", Text("Header", faction));
            Add<CartographySoundVisualizer>(sound, "_factionPrefab", faction.GetComponent<CartographySoundVisualizerFaction>());
            return null;
        }

        /// <summary>
        /// A map of known cells, by index y * width + x.
        /// </summary>
        private class TestMap : ICartographyVisualProvider, IMapManager
        {
            private readonly byte[] _themes;
            private readonly byte[] _types;
            private readonly byte[] _decorations;

            public TestMap(int width, byte[] themes, byte[] types, byte[] decorations)
            {
                Width = width;
                // 16 cells over width 4 give height 4. A remainder would drop a partial last row.
                Height = themes.Length / width;
                _themes = themes;
                _types = types;
                _decorations = decorations;
            }

            public int Width { get; }
            public int Height { get; }

            /// <summary>
            /// There is no bounds check. An x of Width or more reads a cell from the next row.
            /// </summary>
            public byte GetTheme(int2 point) => _themes[point.y * Width + point.x];
            public byte GetType(int2 point) => _types[point.y * Width + point.x];
            public byte GetDecoration(int2 point) => _decorations[point.y * Width + point.x];
            public void SetTheme(Vector2Int position, byte value) => _themes[position.y * Width + position.x] = value;
            public void SetType(Vector2Int position, byte value) => _types[position.y * Width + position.x] = value;

            /// <summary>
            /// No brushes are returned for any theme or type, whatever the manifest holds.
            /// </summary>
            public TileBrush[] GetTypeTileBrushes(byte theme, byte type) => new TileBrush[0];

            public void Apply(bool redraw = true)
            {
            }
        }
    }
}
