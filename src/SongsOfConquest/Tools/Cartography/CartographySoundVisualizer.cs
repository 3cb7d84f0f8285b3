/*
 * Creates one faction panel per theme in the injected manifest by cloning a template. While the
 * audio visualizer setting is on, it refreshes every panel each frame from the facade's
 * Statistics. Settings changes show or hide the created panels; the template stays hidden after
 * Start.
 */
namespace SongsOfConquest.Tools.Cartography
{
    using System.Collections.Generic;
    using Fennelia.Cartography;
    using SongsOfConquest.Client;
    using SongsOfConquest.Client.Settings;
    using UnityEngine;

    public class CartographySoundVisualizer : MonoBehaviour
    {
        [Zenject.Inject]
        private ICartographyFacade _cartographyFacade;
        [Zenject.Inject]
        private ICartographyVisualManifest _cartographyManifest;
        [Zenject.Inject]
        private IClientSettings _clientSettings;

        [SerializeField]
        private CartographySoundVisualizerFaction _factionPrefab;
        /// <summary>
        /// Filled once in Start; the position of a panel in this list matches its theme index.
        /// </summary>
        private List<CartographySoundVisualizerFaction> _factions = new List<CartographySoundVisualizerFaction>();

        void Start()
        {
            // The loop index becomes the faction index that each panel later passes to the
            // statistics queries, so it must match the theme's position in AllThemes.
            for (var i = 0; i < _cartographyManifest.AllThemes.Length; i++)
                _factions.Add(Create(i, _cartographyManifest.AllThemes[i].Name));

            // Hidden only after cloning, because Create copies this object and the clones must
            // start from it.
            _factionPrefab.gameObject.SetActive(false);

            // Applies the current setting to the new panels, since the event subscription only
            // covers later changes.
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
            foreach (var faction in _factions)
                faction.gameObject.SetActive(_clientSettings.Debug.ShowCartographyAudioVisualizer);
        }

        private CartographySoundVisualizerFaction Create(int index, string name)
        {
            // Parented to the template's parent so the clones sit beside it in the same layout.
            var go = Instantiate(_factionPrefab.gameObject, Vector3.zero, Quaternion.identity,
                _factionPrefab.transform.parent);

            go.SetActive(true);

            var faction = go.GetComponent<CartographySoundVisualizerFaction>();
            faction.Setup(index, name);

            return faction;
        }

        private void Update()
        {
            if (!_clientSettings.Debug.ShowCartographyAudioVisualizer)
                return;

            foreach (var faction in _factions)
                faction.Refresh(_cartographyFacade.Statistics);
        }
    }
}
