/*
 * Playground scene that previews one troop on every TroopPortraitBehavior in the scene. Buttons
 * step a faction index through 0 to 4 and a troop index through the listed faction's units, and a
 * toggle chooses the upgraded form; each change ends in UpdateCurrentTroop, which builds a troop
 * reference, shows its localized name and loads it into each portrait. Awake swaps the startup
 * objects, and Start wires the controls, builds the faction lookup from injected settings, then
 * selects faction 1.
 */
using SongsOfConquest.Client.Adventure.UI;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Client.View;
using SongsOfConquest.Common;
using SongsOfConquest.Common.GameActions;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Gamestate.Faction;
using SongsOfConquest.Common.Localization;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fennelia.Utilities;
using UnityEngine.UI;

public class PixelTroopUIPlayground : MonoBehaviour
{
    [Header("Troop navigation")]
    [SerializeField]
    private UITextMesh _name;

    [SerializeField]
    private UITextMesh _factionIndex;
    [SerializeField]
    private UIButton _factionDownButton;
    [SerializeField]
    private UIButton _factionUpButton;

    [SerializeField]
    private UITextMesh _troopIndexText;
    [SerializeField]
    private UIButton _troopIndexDownButton;
    [SerializeField]
    private UIButton _troopIndexUpButton;

    [SerializeField]
    private Toggle _upgraded;

    [Header("Setup")]
    [SerializeField]
    private GameObject _hideOnStart;
    [SerializeField]
    private GameObject _showOnStart;

    [Inject]
    private ILocalizationHandler _localizationHandler;
    [Inject]
    private IClientSettings _clientSettings;
    [Inject]
    private ITroopLookup _troopLookup;

    private IFactionLookup _factionLookup;
    private int _currentFaction = 1;
    /// <summary>
    /// Reset to 0 whenever a faction with units is selected, so the initial 1 is replaced in Start.
    /// </summary>
    private int _currentTroopIndex = 1;
    /// <summary>
    /// The faction whose troops are listed; it stays put when the faction index moves to a faction
    /// with no units.
    /// </summary>
    private int _troopFaction = 1;
    private List<IUnitDefinition> _troopDefinitions;
    private ResourceDataLoader _dataLoader;
    /// <summary>
    /// Team color applied to each portrait's TeamColorController; NextTeam cycles it through 0 to
    /// 10.
    /// </summary>
    private int _currentTeam;

    private void Awake()
    {
        Destroy(_hideOnStart);
        _showOnStart.SetActive(true);
    }

    private void Start()
    {
        _factionUpButton.OnClicked += HandleFactionUp;
        _factionDownButton.OnClicked += HandleFactionDown;
        _troopIndexUpButton.OnClicked += HandleTroopIndexUp;
        _troopIndexDownButton.OnClicked += HandleTroopIndexDown;
        _upgraded.onValueChanged.AddListener(HandleUpgradeChanged);

        _dataLoader = new ResourceDataLoader();
        _factionLookup = new FactionLookup(_dataLoader, _clientSettings, null, null);
        _troopDefinitions = _factionLookup.GetAllUnits(_currentFaction);

        HandleChangeFaction(1);
    }

    private void NextTeam()
    {
        _currentTeam++;
        // Eleven values: from 10 the next step gives 11, which resets to 0.
        if (_currentTeam > 10)
        {
            _currentTeam = 0;
        }

        UpdateCurrentTroop();
    }

    private void SetUpgraded(bool isUpgraded)
    {
        // Setting isOn fires onValueChanged when the value changes, which reaches
        // UpdateCurrentTroop through HandleUpgradeChanged.
        _upgraded.isOn = isUpgraded;
    }

    private void HandleUpgradeChanged(bool isUpgraded)
    {
        UpdateCurrentTroop();
    }

    private void HandleFactionUp()
    {
        _currentFaction++;
        if (_currentFaction > 4)
        {
            _currentFaction = 0;
        }

        // Shown here as well because HandleChangeFaction updates the text only for factions with
        // units.
        _factionIndex.Text = _currentFaction.ToString();
        HandleChangeFaction(_currentFaction);
    }

    private void HandleFactionDown()
    {
        _currentFaction--;
        if(_currentFaction < 0)
        {
            _currentFaction = 4;
        }

        _factionIndex.Text = _currentFaction.ToString();
        HandleChangeFaction(_currentFaction);
    }

    private void HandleChangeFaction(int faction)
    {
        _currentFaction = faction;

        // A faction with no units is ignored: the listed troops are kept and only the faction
        // index moves.
        if(_factionLookup.GetAllUnits(_currentFaction).Count > 0)
        {
            _troopFaction = _currentFaction;
            // The listed faction switches with the troop index reset to 0, so the index stays
            // inside the new list.
            _troopDefinitions = _factionLookup.GetAllUnits(_currentFaction);
            _currentTroopIndex = 0;
            _factionIndex.Text = _currentFaction.ToString();
            _troopIndexText.Text = _currentTroopIndex.ToString();
            UpdateCurrentTroop();
        }
    }

    private void HandleTroopIndexDown()
    {
        _currentTroopIndex--;

        if (_currentTroopIndex < 0)
        {
            // Wraps to the last troop of the listed faction.
            _currentTroopIndex = _troopDefinitions.Count - 1;
        }

        _troopIndexText.Text = _currentTroopIndex.ToString();
        UpdateCurrentTroop();
    }

    private void HandleTroopIndexUp()
    {
        _currentTroopIndex++;

        if(_currentTroopIndex >= _troopDefinitions.Count)
        {
            _currentTroopIndex = 0;
        }

        _troopIndexText.Text = _currentTroopIndex.ToString();
        UpdateCurrentTroop();
    }

    private void UpdateCurrentTroop()
    {
        // Only two tiers are reachable: the toggle picks Upgraded or None, never SuperUpgraded.
        var type = _upgraded.isOn ? TroopUpgradeType.Upgraded : TroopUpgradeType.None;
        // Uses the listed faction, not the navigation index, so while an empty faction is selected
        // the last listed faction's troop keeps showing, with Size 10.
        var reference = new TroopReference(_troopFaction, _currentTroopIndex, type);
        reference.Size = 10;

        var definition = _troopLookup.GetDefinition(reference);
        _name.Text = _localizationHandler.GetText(definition.NameKey);
        _troopDefinitions = _factionLookup.GetAllUnits(_troopFaction);

        // FindObjectsOfType returns only active objects, so inactive portraits are not updated.
        var portraits = GameObject.FindObjectsOfType<TroopPortraitBehavior>();
        foreach (var portrait in portraits)
        {
            // The team color is set after each load completes, on the nearest TeamColorController
            // at or above the portrait.
            portrait.LoadTroop(_troopLookup, reference).Wait((x) =>
            {
                portrait.MonoTransform.GetComponentInParent<TeamColorController>().Color = _currentTeam;
            });
        }
    }
}
