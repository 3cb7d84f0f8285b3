/*
 * Builds a self-contained cartography rendering of a map where every cell has one theme and one
 * type, and it works in edit mode as well as play mode. OnEnable creates a nested Provider that
 * answers each cell query with the configured theme and type and with zero for everything else. It
 * wraps that Provider in a CartographyConverter and a CartographyManager, writes the theme and
 * type into every cell of the manager's visual map, then rebuilds the terrain, water and road
 * texture arrays and reloads the manager. Update ticks the manager, and OnDisable disposes the
 * manager and converter.
 */
using Fennelia.Cartography;
using SongsOfConquest.Server.Adventure.Map;
using Unity.Mathematics;
using UnityEngine;

namespace SongsOfConquest.Tools.Cartography
{
    using Fennelia.Cartography.Converter;

    using SongsOfConquest.Client;
    using SongsOfConquest.Common.Map;

    /// <summary>
    /// ExecuteInEditMode makes Unity call OnEnable, OnDisable and Update outside play mode, so each
    /// of them compares Application.isPlaying with _renderInEditor.
    /// </summary>
    [ExecuteInEditMode]
    public class CartographyDebugRenderer : MonoBehaviour
    {
        [SerializeField]
        private CartographyManifest _manifest;
        /// <summary>
        /// Cell dimensions that the Provider reports as its ICartographyProvider Width and Height;
        /// OnEnable throws unless both axes are above zero.
        /// </summary>
        [SerializeField]
        private int2 _size;
        /// <summary>
        /// Reported as the Provider's IMap Width and Height; unlike _size it is not validated, so
        /// zero or negative values pass through.
        /// </summary>
        [SerializeField]
        private int2 _areaOfInterestSize;
        [SerializeField]
        private byte _theme;
        /// <summary>
        /// The Provider returns this type for every cell, and OnEnable writes it into every visual
        /// map cell; it defaults to 3.
        /// </summary>
        [SerializeField]
        private byte _type = 3;
        /// <summary>
        /// When false outside play mode, nothing is built, ticked or retextured; in play mode it
        /// has no effect.
        /// </summary>
        [SerializeField]
        private bool _renderInEditor = true;

        /// <summary>
        /// Created in OnEnable and disposed and nulled in OnDisable, together with _manager.
        /// </summary>
        private ICartographyConverter _converter;
        private CartographyManager _manager;
        private SceneLoadingWaiter _loadingWaiter;

        /// <summary>
        /// Tears down and rebuilds so that changed serialized values take effect; OnDisable's null
        /// checks let this run when nothing was built.
        /// </summary>
        private void Reload()
        {
            OnDisable();
            OnEnable();
        }

        private void OnEnable()
        {
            // Returning here leaves _manager null, and Update then skips ticking too.
            if (!Application.isPlaying && !_renderInEditor)
                return;

            if (_manifest == null)
                throw new System.NullReferenceException("Missing manifest!");

            // Throws when either axis is zero or negative.
            if (_size.x <= 0 || _size.y <= 0)
                throw new System.InvalidOperationException("Size must be larger than zero!");

            // One Provider instance is passed to the manager in two argument positions and is
            // reloaded through its OnReload callback below.
            var provider = new Provider(_manifest, _size, _areaOfInterestSize, _theme, _type);
            _converter = new CartographyConverter(_manifest.Settings.Type, provider);

            _loadingWaiter = new SceneLoadingWaiter();

            var settings = new CartographyManager.Settings
            {
                offset = new int2(8, 8),
                padding = new int4(8, 8, 8, 8),
            };

            _manager = new CartographyManager(_manifest, _manifest.Settings, provider, null, _converter, null,
                settings, provider, _loadingWaiter, null);
            // The loop bounds below come from VisualMap, so Initialize is called before they are
            // read.
            _manager.Initialize();

            // Writes the theme and type into each cell, re-reading the bounds on every iteration;
            // for example a 4 by 3 map gets 12 SetTheme and 12 SetType calls before the single
            // Apply.
            for (var x = 0; x < ((IMap)_manager.VisualMap).Width; x++)
                for (var y = 0; y < ((IMap)_manager.VisualMap).Height; y++)
                {
                    var point = new Vector2Int(x, y);
                    ((IMap)_manager.VisualMap).SetTheme(point, _theme);
                    ((IMap)_manager.VisualMap).SetType(point, _type);
                }

            _manager.VisualMap.Apply();

            // Null-conditional, so nothing happens if no callback has been assigned to OnReload.
            provider.OnReload?.Invoke();

            ReloadTextures();
        }

        private void OnDisable()
        {
            // The fields are nulled after disposal so that a repeated OnDisable does nothing, and
            // so that Update in the editor sees a missing manager and rebuilds it.
            _manager?.Dispose();
            _manager = null;

            _converter?.Dispose();
            _converter = null;
        }

        private void ReloadTextures()
        {
            if (!Application.isPlaying && !_renderInEditor)
                return;

            // Each array is recreated from the manifest and stored on the manifest's shared
            // settings, which are the same settings object passed to the manager.
            _manifest.Settings.Terrain.TextureArray = _manifest.CreateTerrainTextureArray();
            _manifest.Settings.Water.TextureArray = _manifest.CreateWaterTextureArray();
            _manifest.Settings.Roads.TextureArray = _manifest.CreateRoadTextureArray(false);

            // Null-conditional because this can run after OnDisable has cleared the manager.
            _manager?.Reload(false);
        }

        private void Update()
        {
            // In the editor with rendering on, a missing manager is rebuilt on the next Update,
            // for example after Unity has called OnDisable.
            if (!Application.isPlaying && _renderInEditor && _manager == null)
                OnEnable();

            if (!Application.isPlaying && !_renderInEditor)
                return;

            _manager?.Tick();
        }

        private bool CheckTextureArray(Texture2DArray ta)
        {
            // Returns true when the array is null or has a depth of zero, and false when it holds
            // at least one slice.
            return (ta == null) || (ta.depth == 0);
        }

        /// <summary>
        /// Stub source for the manager that stores nothing: Vector2Int getters forward to the int2
        /// overloads, theme and type getters return the constructor values, other per-cell getters
        /// return zero, and every setter is a no-op. Of the brush queries, only type tile brushes
        /// come from the manifest; each of the others returns a new empty array.
        /// </summary>
        private class Provider : ICartographyVisualProvider, IMinimapGeneratorProvider, IMapManager
        {
            /// <summary>
            /// Width and height are exposed only through explicit ICartographyProvider members,
            /// while IMap reports the area-of-interest size, so the same object gives different
            /// sizes depending on which interface is used.
            /// </summary>
            private readonly int _width;
            private readonly int _height;

            private ICartographyVisualManifest _manifest;
            private byte _theme;
            private byte _type;

            private readonly int _areaOfInterestWidth;
            private readonly int _areaOfInterestHeight;

            public System.Action OnReload { get; set; }
            public System.Action<int2[]> OnPositionChanged { get; set; }
            /// <summary>
            /// Always reports Endless, whatever sizes were passed in.
            /// </summary>
            public SongsOfConquest.Server.Adventure.Map.Provider.LevelType MapType =>
                SongsOfConquest.Server.Adventure.Map.Provider.LevelType.Endless;
            public System.Action<Vector2Int[]> OnChanged { get; set; }

            int ICartographyProvider.Width => _width;
            int ICartographyProvider.Height => _height;

            public byte GetTheme(Vector2Int position) => GetTheme(position.ToInt2());
            public void SetTheme(Vector2Int position, byte value) { }

            public byte GetType(Vector2Int position) => GetType(position.ToInt2());
            public void SetType(Vector2Int position, byte value) { }

            public byte GetElevation(Vector2Int position) => GetElevation(position.ToInt2());
            public void SetElevation(Vector2Int position, byte value) { }

            public byte GetDecoration(Vector2Int position) => GetDecoration(position.ToInt2());
            public void SetDecoration(Vector2Int position, byte value) { }

            public byte GetEffect(Vector2Int position) => GetEffect(position.ToInt2());
            public void SetEffect(Vector2Int position, byte value) { }

            public byte GetWater(Vector2Int position) => GetWater(position.ToInt2());
            public void SetWater(Vector2Int position, byte value) { }

            public byte GetStandaloneDecoration(Vector2Int position) => GetStandaloneDecoration(position.ToInt2());
            public void SetStandaloneDecoration(Vector2Int position, byte value) { }

            public byte GetVariation(Vector2Int position) => GetVariation(position.ToInt2());
            public void SetVariation(Vector2Int position, byte value) { }
            public void AddToVariation(Vector2Int position, int value) { }

            public byte GetRoad(Vector2Int position) => GetRoad(position.ToInt2());
            public void SetRoad(Vector2Int position, byte value) { }

            /// <summary>
            /// A zero seed offset for any caller.
            /// </summary>
            public int2 GetSeedOffset() => int2.zero;


            int IMap.Width => _areaOfInterestWidth;
            int IMap.Height => _areaOfInterestHeight;


            public Provider(ICartographyVisualManifest manifest, int2 size, int2 areaOfInterestSize, byte theme, byte type)
            {
                _width = size.x;
                _height = size.y;

                _areaOfInterestWidth = areaOfInterestSize.x;
                _areaOfInterestHeight = areaOfInterestSize.y;

                _manifest = manifest;

                _theme = theme;
                _type = type;
            }

            public byte GetElevation(int2 point) => 0;
            public byte GetElevation(int index) => 0;
            public void SetElevation(int2 point, byte value) { }

            public byte GetTheme(int2 point) => _theme;
            public byte GetTheme(int index) => _theme;
            public void SetTheme(int2 point, byte value) { }

            public byte GetType(int2 point) => _type;
            public byte GetType(int index) => _type;
            public void SetType(int2 point, byte value) { }

            public byte GetDecoration(int2 point) => 0;
            public byte GetDecoration(int index) => 0;
            public void SetDecoration(int2 point, byte value) { }

            public byte GetEffect(int2 point) => 0;
            public byte GetEffect(int index) => 0;
            public void SetEffect(int2 point, byte value) { }

            public byte GetWater(int2 point) => 0;
            public byte GetWater(int index) => 0;
            public void SetWater(int2 point, byte value) { }

            public byte GetStandaloneDecoration(int2 point) => 0;
            public byte GetStandaloneDecoration(int index) => 0;
            public void SetStandaloneDecoration(int2 point, byte value) { }

            public byte GetVariation(int2 point) => 0;
            public byte GetVariation(int index) => 0;
            public void SetVariation(int2 point, byte value) { }

            public byte GetRoad(int2 point) => 0;
            public byte GetRoad(int index) => 0;
            public void SetRoad(int2 point, byte value) { }

            public float3 GetTintColor(int2 point) => float3.zero;
            public float3 GetTintColor(int index) => float3.zero;
            public void SetTintColor(int2 point, float3 value) { }

            public int GetColorIndex(int2 point) => 0;
            public int GetColorIndex(int index) => 0;
            public void SetColorIndex(int2 point, int value) { }

            public bool GetAllowBrushes(int index) => true;

            /// <summary>
            /// Looks up the theme and then the type in the manifest and returns that type's
            /// TileBrushes.
            /// </summary>
            public TileBrush[] GetTypeTileBrushes(byte theme, byte type) =>
                _manifest.GetTheme(theme).GetType(type).TileBrushes;

            public ChunkBrush[] GetTypeChunkBrushes(byte theme, byte type) => new ChunkBrush[0];

            public TileBrush[] GetDecorationTileBrushes(byte theme, byte type, byte decoration) => new TileBrush[0];
            public ChunkBrush[] GetDecorationChunkBrushes(byte theme, byte type, byte decoration) => new ChunkBrush[0];

            public int TypesPerThemeCount => 4;

            public WorldBrush[] GetTypeWorldBrushes(byte theme, byte type) => new WorldBrush[0];

            public WorldBrush[] GetDecorationWorldBrushes(byte theme, byte type, byte decoration) => new WorldBrush[0];

            public TileBrush[] GetEffectTileBrushes(byte effect) => new TileBrush[0];
            public ChunkBrush[] GetEffectChunkBrushes(byte effect) => new ChunkBrush[0];
            public WorldBrush[] GetEffectWorldBrushes(byte effect) => new WorldBrush[0];

            public TileBrush[] GetWaterTileBrushes(byte theme, byte water) => new TileBrush[0];
            public ChunkBrush[] GetWaterChunkBrushes(byte theme, byte water) => new ChunkBrush[0];
            public WorldBrush[] GetWaterWorldBrushes(byte theme, byte water) => new WorldBrush[0];

            public TileBrush[] GetStandaloneDecorationTileBrushes(byte decoration) => new TileBrush[0];
            public ChunkBrush[] GetStandaloneDecorationChunkBrushes(byte decoration) => new ChunkBrush[0];
            public WorldBrush[] GetStandaloneDecorationWorldBrushes(byte decoration) => new WorldBrush[0];

            public ChunkBrush[] GetPermanentChunkBrushes() => new ChunkBrush[0];
            public ChunkBrush[] GetThemeChunkBrushes(byte theme) => new ChunkBrush[0];
            public WorldBrush[] GetThemeWorldBrushes(byte theme) => new WorldBrush[0];

            public float3 GetColor(Vector2Int position) => float3.zero;
            public float3 GetColor(int index) => float3.zero;

            public void SetColor(Vector2Int position, float3 color) { }

            public int GetColorIndex() => 0;
            public void SetColorIndex(int color) { }


            public void Apply(bool redraw = true) { }

            /// <summary>
            /// The minimap side reports no themes, has no theme textures, and returns a default
            /// MinimapTile for every point.
            /// </summary>
            public int themeCount => 0;
            public Texture2D GetThemeTexture(int theme) => null;
            public MinimapTile GetTile(int2 point) => new MinimapTile();
        }
    }
}
