/*
 * A debug overlay that, while the client debug setting is on, shows the textures of the
 * cartography facade's lightmap, ground lightmap and decal cameras and prints each camera's Data
 * every frame. A settings change toggles the container and rebinds the textures. Start applies the
 * initial state because the OnEnable subscription only reacts to later changes.
 */
namespace SongsOfConquest.Tools.Cartography
{
    using Fennelia.Cartography;
    using SongsOfConquest.Client;
    using SongsOfConquest.Client.Settings;
    using SongsOfConquest.Client.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class CartographyPropertyEffectCameraVisualizer : MonoBehaviour
    {
        [Zenject.Inject]
        private ICartographyFacade _cartographyFacade;

        [Zenject.Inject]
        private IClientSettings _clientSettings;

        [SerializeField]
        private GameObject _container;

        [SerializeField]
        private RawImage _lightmap;
        [SerializeField]
        private UITextMesh _lightmapData;

        [SerializeField]
        private RawImage _lightmapGround;
        [SerializeField]
        private UITextMesh _lightmapGroundData;

        [SerializeField]
        private RawImage _decal;
        [SerializeField]
        private UITextMesh _decalData;

        /// <summary>
        /// Read from the settings on each access, so Update follows the current value with no
        /// cached copy.
        /// </summary>
        private bool IsActive => _clientSettings.Debug.ShowCartographyPropertyEffectCameraVisualizer;

        void Start()
        {
            HandleSettingsChanged();
        }

        private void OnEnable()
        {
            _clientSettings.OnSettingsChanged += HandleSettingsChanged;
        }

        private void OnDisable()
        {
            _clientSettings.OnSettingsChanged -= HandleSettingsChanged;
        }

        private void HandleSettingsChanged()
        {
            _container.SetActive(IsActive);

            if (!IsActive)
                return;

            // Textures are bound only here, so a camera that appears later is shown only after the
            // next settings change; a missing camera leaves the image texture null.
            _lightmap.texture = _cartographyFacade.LightmapCamera?.Texture;
            _lightmapGround.texture = _cartographyFacade.LightmapGroundCamera?.Texture;
            _decal.texture = _cartographyFacade.DecalCamera?.Texture;
        }

        private void Update()
        {
            if (!IsActive)
                return;

            // When a camera is missing, the null-conditional yields null text instead of throwing.
            _lightmapData.Text = _cartographyFacade.LightmapCamera?.Data.ToString();
            _lightmapGroundData.Text = _cartographyFacade.LightmapGroundCamera?.Data.ToString();
            _decalData.Text = _cartographyFacade.DecalCamera?.Data.ToString();
        }
    }
}
