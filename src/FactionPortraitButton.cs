/*
 * Shows one of three portrait kinds inside a single button: a building blueprint, a commander or a
 * troop. Each Set method activates exactly one of the three containers and hides the other two
 * before filling it, so the same button can be switched between kinds. Start hooks the Button's
 * click to HandleClick, which passes this instance to OnClicked so a listener can read the stored
 * blueprint or commander.
 */
using SongsOfConquest.Client.Adventure.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.GameActions;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FactionPortraitButton : MonoBehaviour
{
    [SerializeField]
    private GameObject _buildingContainer;
    [SerializeField]
    private Image _buildingPortrait;
    [SerializeField, Space]
    private GameObject _commanderContainer;
    [SerializeField]
    private Image _commanderPortrait;
    [SerializeField, Space]
    private GameObject _troopContainer;
    [SerializeField]
    private TroopPortraitBehavior _troopPortrait;

    public MapEntityBlueprint MapEntityBlueprint { get; set; }
    public ICommanderDefinition CommanderDefinition { get; set; }

    public Action<FactionPortraitButton> OnClicked;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(HandleClick);
    }

    private void OnDestroy()
    {
        // Removes every listener on the Button, not just HandleClick.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    private void HandleClick()
    {
        OnClicked.SafeInvoke(this);
    }

    public void SetMapEntity(MapEntityBlueprint blueprint)
    {
        _buildingContainer.SetActive(true);
        _commanderContainer.SetActive(false);
        _troopContainer.SetActive(false);

        MapEntityBlueprint = blueprint;
        _buildingPortrait.sprite = blueprint.Portrait;
        _buildingPortrait.SetNativeSize();
        // Building portraits use the shared build-site scale and the level 1 pivot, and are
        // re-centered in their container.
        _buildingPortrait.rectTransform.localScale = Vector3.one * BuildOnBuildSiteAction.PortraitScale;
        _buildingPortrait.rectTransform.pivot = blueprint.GetPortraitPivot(1);
        _buildingPortrait.rectTransform.localPosition = Vector3.zero;
    }

    public void SetCommander(ICommanderDefinition definition)
    {
        _buildingContainer.SetActive(false);
        _commanderContainer.SetActive(true);
        _troopContainer.SetActive(false);

        CommanderDefinition = definition;
        // The sprite arrives asynchronously, and the pivot is set up in the same callback after
        // the sprite is assigned.
        definition.LoadPortrait(CommanderPortraitType.Standard).Wait((x) =>
        {
            _commanderPortrait.sprite = x;
            CommanderHUDPortrait.SetupPortraitPivot(_commanderPortrait, definition.PortraitPivotOffset);
        });
    }

    public void SetTroop(ITroopLookup lookup, TroopReference troopReference)
    {
        _buildingContainer.SetActive(false);
        _commanderContainer.SetActive(false);
        _troopContainer.SetActive(true);

        // Unlike the other two setters, no property records which troop is shown.
        _troopPortrait.LoadTroop(lookup, troopReference);
    }
}
