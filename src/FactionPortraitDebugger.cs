/*
 * Debug screen for browsing one faction at a time: it builds rows of portrait buttons for the
 * faction's wielders, its troop tiers and, for faction ids above 0, its town and build-site
 * buildings. Start creates its own settings and faction lookup from player prefs and calls Reload,
 * which the faction arrows also call after stepping the index. Clicking a building button makes it
 * the current blueprint; the level buttons then step through that blueprint's portraits, and both
 * portrait images are redrawn from the shared blueprint and level fields.
 */
using Fennelia.Utilities;
using SongsOfConquest.Client.Adventure.UI;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.GameActions;
using SongsOfConquest.Common.Gamestate.Faction;
using SongsOfConquest.Common.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class FactionPortraitDebugger : MonoBehaviour
{
    [SerializeField]
    private FactionPortraitButton _buttonPrefab;
    [SerializeField]
    private Image _largeMapEntityPortrait;
    [SerializeField]
    private Image _townListPortrait;
    [SerializeField]
    private Button _previousFactionButton;
    [SerializeField]
    private Button _reloadButton;
    [SerializeField]
    private Button _nextFactionButton;
    [SerializeField]
    private UITextMesh _buildingName;
    [SerializeField]
    private UITextMesh _factionName;
    [SerializeField]
    private UITransform _buttonContainer;

    [Header("Level")]
    [SerializeField]
    private UIButton _levelDownButton;
    [SerializeField]
    private UITextMesh _levelText;
    [SerializeField]
    private UIButton _levelUpButton;

    [Header("Map entities")]
    [SerializeField]
    private BuildMapEntityActionProvider[] _buildsiteProviders;
    [SerializeField]
    private MapEntityBlueprint _arleonTownBlueprint;
    [SerializeField]
    private MapEntityBlueprint _lothTownBlueprint;
    [SerializeField]
    private MapEntityBlueprint _ranaTownBlueprint;
    [SerializeField]
    private MapEntityBlueprint _baryaTownBlueprint;

    [Header("Wielder")]
    [SerializeField]
    private WielderManifest _wielderManifest;

    [Inject]
    private ILocalizationHandler _localizationHandler;
    [Inject]
    private ITroopLookup _troopLookup;

    /// <summary>
    /// Created in Start, not injected like the two fields above.
    /// </summary>
    private IFactionLookup _factionLookup;
    private GameObject _container;
    /// <summary>
    /// Portrait level of the selected blueprint; 1 is the lowest and is restored on each new
    /// selection.
    /// </summary>
    private int _currentLevel = 1;
    /// <summary>
    /// Index into the faction lookup; faction 0 gets troop and wielder rows but no building row.
    /// </summary>
    private int _currentFaction = 1;
    private MapEntityBlueprint _currentBlueprint;

    void Start()
    {
        // Fails fast, since Reload enumerates the manifest for every faction.
        if(_wielderManifest == null)
        {
            throw new NullReferenceException("Missing reference to wielder manifest in FactionPortraitDebugger!");
        }

        var localSettings = new UnityPlayerPrefs();
        var settings = new ClientSettings(localSettings, new ClientCheats(localSettings), new ClientDebugSettings(localSettings));

        _factionLookup = new FactionLookup(new ResourceDataLoader(), settings, null, null);

        
        // Hides the template object; each clone is activated right after Instantiate.
        _buttonPrefab.gameObject.SetActive(false);

        _previousFactionButton.onClick.AddListener(PreviousFaction);
        _nextFactionButton.onClick.AddListener(NextFaction);
        _reloadButton.onClick.AddListener(Reload);

        _levelDownButton.OnClicked += HandleLevelDownClicked;
        _levelUpButton.OnClicked += HandleLevelUpClicked;

        Reload();
    }

    private void HandleLevelUpClicked()
    {
        // Without a blueprint there is no portrait list to test the next level against.
        if(_currentBlueprint == null)
        {
            Debug.LogError("Select a map entity first");
            return;
        }

        _currentLevel++;

        // Wraps past the highest level: with portraits for levels 1 to 3, pressing up at 3 tries
        // 4, finds none and returns to 1.
        if(!_currentBlueprint.HasPortrait(_currentLevel))
        {
            _currentLevel = 1;
        }

        RefreshLargePortrait();
        RefreshTownListPortrait();
    }

    private void HandleLevelDownClicked()
    {
        // Clamps at 1 rather than wrapping; with no blueprint selected only the counter moves,
        // since both refreshes return early.
        _currentLevel--;
        _currentLevel = Mathf.Max(1, _currentLevel);

        RefreshLargePortrait();
        RefreshTownListPortrait();
    }

    private void NextFaction()
    {
        _currentFaction++;

        // Wraps forward: with a FactionCount of 5, stepping from 4 gives 5, which resets to 0.
        if(_currentFaction >= _factionLookup.FactionCount)
        {
            _currentFaction = 0;
        }

        Reload();
    }

    private void PreviousFaction()
    {
        _currentFaction--;

        // Wraps backward from 0 to the last faction, FactionCount - 1.
        if(_currentFaction < 0)
        {
            _currentFaction = _factionLookup.FactionCount - 1;
        }

        Reload();
    }

    private void Reload()
    {
        // The previous faction's buttons and building selection are cleared before the new
        // container is built.
        _buttonContainer.DestroyAllChildren();
        _buildingName.Text = "";
        // Clearing the selection keeps the level-up button and both refreshes inert until a
        // building is clicked.
        _currentBlueprint = null;

        _container = new GameObject("Container");
        // SetParent keeps world transforms, so the scale is reset to one below; the same holds for
        // each row.
        _container.transform.SetParent(_buttonContainer.MonoTransform);
        // Vertical stack of the rows, 16 units apart. Adding the layout group also gives the
        // object the RectTransform read just below.
        AddLayout(_container, false, 16);

        var rt = _container.GetComponent<RectTransform>();
        rt.anchorMin = new Vector2(0, 0);
        rt.anchorMax = new Vector2(1, 1);
        rt.localPosition = Vector3.zero;
        _container.transform.localScale = Vector3.one;

        var factionDefinition = _factionLookup.GetFaction(_currentFaction);

        _factionName.Text = _localizationHandler.GetText(factionDefinition.NameKey);

        var wielderContainer = new GameObject("Wielder Actions");
        wielderContainer.transform.SetParent(_container.transform);
        wielderContainer.transform.localScale = Vector3.one;
        // Rows are horizontal with spacing 4; wielders come from the manifest, filtered by the
        // faction index.
        AddLayout(wielderContainer, true, 4);

        foreach (var definition in _wielderManifest.GetByFaction(_currentFaction))
        {
            CreateWielderButton(wielderContainer.transform, definition);
        }

        var troopContainer = new GameObject("Troop Actions");
        troopContainer.transform.SetParent(_container.transform);
        troopContainer.transform.localScale = Vector3.one;
        AddLayout(troopContainer, true, 4);

        // One button per existing tier of each unit: a unit with vanilla and upgraded forms but no
        // super upgrade yields two buttons.
        for(var i = 0; i < factionDefinition.UnitCount; i++)
        {
            var unitDefinition = factionDefinition.GetUnit(i);
            if(unitDefinition.Vanilla != null)
            {
                CreateTroopButton(troopContainer.transform, new TroopReference(_currentFaction, i, TroopUpgradeType.None));
            }

            if (unitDefinition.Upgraded != null)
            {
                CreateTroopButton(troopContainer.transform, new TroopReference(_currentFaction, i, TroopUpgradeType.Upgraded));
            }
            if (unitDefinition.SuperUpgraded != null)
            {
                CreateTroopButton(troopContainer.transform, new TroopReference(_currentFaction, i, TroopUpgradeType.SuperUpgraded));
            }
        }

        if(_currentFaction > 0)
        {
            // The town blueprint comes first, followed by each provider's buildings for this
            // faction in provider order.
            var buildingBlueprints = new List<MapEntityBlueprint>();
            buildingBlueprints.Add(GetTownBlueprint(_currentFaction));
            foreach (var provider in _buildsiteProviders)
            {
                // Single throws if a provider has no entry or several entries for the faction,
                // which aborts the rest of Reload.
                buildingBlueprints.AddRange(provider.All.Single(x => x.FactionId == _currentFaction).AvailableMapEntities.Select(x => x.MapEntityBlueprint));
            }

            var buildingContainer = new GameObject("Build site Actions");
            buildingContainer.transform.SetParent(_container.transform);
            buildingContainer.transform.localScale = Vector3.one;
            AddLayout(buildingContainer, true, 4);

            foreach (var buildingBlueprint in buildingBlueprints)
            {
                CreateBuildingButton(buildingContainer.transform, buildingBlueprint);
            }

            RefreshLargePortrait();
            RefreshTownListPortrait();
        }
    }

    private MapEntityBlueprint GetTownBlueprint(int currentFaction)
    {
        var result = _arleonTownBlueprint;
        // Ids 1 to 4 map to Arleon, Loth, Barya and Rana, so Barya is 3 and Rana 4; any other id
        // falls back to Arleon.
        switch (currentFaction)
        {
            case 1: result = _arleonTownBlueprint; break;
            case 2: result = _lothTownBlueprint; break;
            case 3: result = _baryaTownBlueprint; break;
            case 4: result = _ranaTownBlueprint; break;
        }

        return result;
    }

    private void AddLayout(GameObject go, bool horizontal, float spacing)
    {
        HorizontalOrVerticalLayoutGroup layout;

        if (horizontal)
        {
            layout = go.AddComponent<HorizontalLayoutGroup>();
        }
        else
        {
            layout = go.AddComponent<VerticalLayoutGroup>();
        }

        // Children are sized by the group with their scale taken into account, are not stretched
        // to fill, and sit centered.
        layout.childControlWidth = true;
        layout.childControlHeight = true;
        layout.childScaleWidth = true;
        layout.childScaleHeight = true;
        layout.childForceExpandWidth = false;
        layout.childForceExpandHeight = false;
        layout.childAlignment = TextAnchor.MiddleCenter;
        layout.spacing = spacing;
    }

    private void CreateWielderButton(Transform parent, ICommanderDefinition definition)
    {
        // The three Create methods differ only in the Set call; only building buttons subscribe to
        // clicks, so wielder and troop buttons do nothing when pressed.
        var go = GameObject.Instantiate(_buttonPrefab.gameObject, parent);
        go.SetActive(true);

        var button = go.GetComponent<FactionPortraitButton>();
        button.SetCommander(definition);
    }

    private void CreateTroopButton(Transform parent, TroopReference troopRef)
    {
        var go = GameObject.Instantiate(_buttonPrefab.gameObject, parent);
        go.SetActive(true);

        var button = go.GetComponent<FactionPortraitButton>();
        button.SetTroop(_troopLookup, troopRef);
    }

    private void CreateBuildingButton(Transform parent, MapEntityBlueprint blueprint)
    {
        var go = GameObject.Instantiate(_buttonPrefab.gameObject, parent);
        go.SetActive(true);

        var button = go.GetComponent<FactionPortraitButton>();
        button.SetMapEntity(blueprint);
        button.OnClicked += HandleMapEntityClicked;
    }

    private void HandleMapEntityClicked(FactionPortraitButton button)
    {
        // Each new selection starts at level 1.
        _currentLevel = 1;
        _currentBlueprint = button.MapEntityBlueprint;

        RefreshLargePortrait();
        RefreshTownListPortrait();
    }

    private void RefreshLargePortrait()
    {
        if(_currentBlueprint == null)
        {
            return;
        }

        _levelText.Text = _currentLevel.ToString();
        _buildingName.Text = _localizationHandler.GetText(_currentBlueprint.NameKey);

        // The large view uses the blueprint's own scale and a centered pivot.
        RefreshPortrait(_currentBlueprint, _largeMapEntityPortrait, _currentLevel, _currentBlueprint.LargePortraitScale);
    }

    private void RefreshTownListPortrait()
    {
        if (_currentBlueprint == null)
        {
            return;
        }

        // The town-list view uses a fixed scale of 2 and the blueprint's per-level pivot.
        RefreshPortrait(_currentBlueprint, _townListPortrait, _currentLevel, 2, true);
    }

    private static void RefreshPortrait(MapEntityBlueprint blueprint, Image image, int level, float scale, bool updatePivot = false)
    {
        // Sprite first, then SetNativeSize, so the image takes the new sprite's pixel size before
        // scaling.
        image.sprite = blueprint.GetPortrait(level);
        image.SetNativeSize();
        image.transform.localScale = Vector3.one * scale;
        image.rectTransform.pivot = updatePivot ? blueprint.GetPortraitPivot(level) : new Vector2(0.5f, 0.5f);
    }
}
