/*
 * Builds a preview scene for one faction at a time, spawning its commander prefabs and the
 * adventure prefab of each unit upgrade under that faction's root object. Shortcuts switch
 * faction, team colour, building level, claim and building state, research, lighting and
 * background. Start creates the data loader and a private background material, schedules the
 * default colour and level, shows faction 0 and registers the shortcuts. It then injects
 * ReplacementArtController components from a container that the replacement-art installer fills.
 * SetFaction ties the steps together: it activates one root, respawns its contents through
 * RefreshView, picks the matching background and reapplies the current colour. Update polls every
 * KeyAction each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using SongsOfConquest;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate.Faction;
using System;
using Fennelia.Utilities;
using System.Linq;
using SongsOfConquest.Client.View.VisualDefinitions;
using SongsOfConquest.Common.Gamestate.Unit;
using Zenject;
using UnityEngine.InputSystem;

namespace Tools
{
    public class FactionPlaygroundSceneController : MonoBehaviour
    {
        [SerializeField]
        private GameObject[]                       _factions;
        [SerializeField]
        private Texture2D[]                        _backgrounds;
        [SerializeField]
        private MeshRenderer                       _backgroundRenderer;
        [SerializeField]
        private GameObject                         _helpWindowContainer;
        [SerializeField]
        private GameObject                         _helpWindowButtonPrefab;

        [SerializeField]
        private ReplacementArtProjectInstaller                    _replacementArtProjectInstaller;
        [SerializeField]
        private WielderManifest                                   _wielderManifest;
        [SerializeField]
        private FactionManifest                                   _factionManifest;

        /// <summary>
        /// A key binding driven by a predicate instead of a key code, so any Input System query can
        /// trigger it; the callback runs on every frame the predicate returns true.
        /// </summary>
        class KeyAction
        {
            private readonly Func<bool> _check;
            private readonly Action     _callback;

            public KeyAction( Func<bool> check, Action callback ) 
            { 
                _check          = check;
                _callback       = callback;
            }

            public void Update() 
            {
                if ( _check() ) 
                {
                    _callback?.Invoke();
                }
            }
        }

        /// <summary>
        /// Holds every object that RefreshView and AddBreak created, so the next refresh destroys
        /// exactly those and leaves the faction root's own children in place.
        /// </summary>
        private List<KeyAction>    _actions = new List<KeyAction>();
        private List<GameObject>   _spawnedInstances = new List<GameObject>();
        private IDataLoader        _dataLoader;

        /// <summary>
        /// Index into _factions; the commander and faction manifests are queried with this value
        /// plus one.
        /// </summary>
        private int                _currentFaction;
        /// <summary>
        /// Team colour runs from -1 to 16; SetTeamColor turns any value above 16 into -1.
        /// </summary>
        private int                _currentColor;
        private int                _currentBackground;
        private Material           _backgroundMaterial;

        /// <summary>
        /// Positions in the claim-state and building-state enum arrays, each advanced independently
        /// by its own cycle method.
        /// </summary>
        private int                _currentClaimState;
        private int                _currentBuildingState;

        private bool               _researchToggle;
        
        private void Start()
        {
            // Used by RefreshView to load each unit's visual definition from its VisualsPath.
            _dataLoader = new ResourceDataLoader();

            Fennelia.AtmosphereNS.Atmosphere.time = 1.0f;
            Fennelia.AtmosphereNS.Atmosphere.thunder = 0;
            Fennelia.AtmosphereNS.Atmosphere.wind = 0;
            Fennelia.AtmosphereNS.Atmosphere.rain = 0;

            // The material copy must exist before SetFaction(0) below, because SetFaction calls
            // SetBackground, which writes to it.
            _backgroundMaterial = Instantiate( _backgroundRenderer.material );
            _backgroundRenderer.material = _backgroundMaterial;

            // A name-based Invoke calls the parameterless overloads, applying colour 0 and
            // building level 1 a tenth of a second after Start, once SetFaction below has spawned
            // the first faction.
            Invoke( "SetTeamColor", 0.1f );
            Invoke( "SetLevel", 0.1f );
            SetFaction( 0 );
                        
            _helpWindowButtonPrefab.SetActive( false );
            _helpWindowContainer.SetActive( false );

            // Keys and help buttons share one callback. The building-level shortcuts read numpad
            // keys, not the number row.
            AddAction( "[ F ] Toggle Faction", () => Keyboard.current.fKey.wasPressedThisFrame, () =>
            {
                SetFaction( _currentFaction + 1 );
            } );
            AddAction( "[ C ] Toggle Team Color", () => Keyboard.current.cKey.wasPressedThisFrame, () =>
            {
                SetTeamColor( _currentColor + 1 );
            } );
            AddAction( "[ 1 ] Set Building Level 1", () => Keyboard.current.numpad1Key.wasPressedThisFrame, () =>
            {
                SetLevel( 1 );
            } );
            AddAction( "[ 2 ] Set Building Level 2", () => Keyboard.current.numpad2Key.wasPressedThisFrame, () =>
            {
                SetLevel( 2 );
            } );
            AddAction( "[ 3 ] Set Building Level 3", () => Keyboard.current.numpad3Key.wasPressedThisFrame, () =>
            {
                SetLevel( 3 );
            } );
            AddAction( "[ 4 ] Set Building Level 4", () => Keyboard.current.numpad4Key.wasPressedThisFrame, () =>
            {
                SetLevel( 4 );
            } );
            AddAction( "[ 5 ] Set Building Level 5", () => Keyboard.current.numpad5Key.wasPressedThisFrame, () =>
            {
                SetLevel( 5 );
            } );

            // The day-time and wind toggles both send any value of 1 or more to 0 and anything
            // lower to 1.
            AddAction( "[ 6 ] Toggle Day Time", () => Keyboard.current.numpad6Key.wasPressedThisFrame, () =>
            {
                Fennelia.AtmosphereNS.Atmosphere.time = Fennelia.AtmosphereNS.Atmosphere.time >= 1.0f ? 0.0f : 1.0f;
            } );

            AddAction( "[ 7 ] Toggle Wind", () => Keyboard.current.numpad7Key.wasPressedThisFrame, () =>
            {
                Fennelia.AtmosphereNS.Atmosphere.wind = Fennelia.AtmosphereNS.Atmosphere.wind >= 1.0f ? 0.0f : 1.0f;
            } );

            AddAction( "[ O ] Cycle Claim States", () => Keyboard.current.oKey.wasPressedThisFrame, CycleClaimState );
            AddAction( "[ P ] Cycle Building States", () => Keyboard.current.pKey.wasPressedThisFrame, CycleBuildingState );
            AddAction( "[ R ] Toggle Building Research", () => Keyboard.current.rKey.wasPressedThisFrame, ToggleBuildingResearch );
            AddAction( "[ B ] Toggle Background", () => Keyboard.current.bKey.wasPressedThisFrame, () =>
            {
                SetBackground( _currentBackground + 1 );
            } );

            // A fresh container is filled by the installer and used to inject every
            // ReplacementArtController under this object, inactive ones included. This happens
            // only here, so controllers spawned by later refreshes are not injected by this call.
            var replacementArtContainer = new DiContainer();
            _replacementArtProjectInstaller.InstallBindings( replacementArtContainer );
            InjectAllChildren<ReplacementArtController>( replacementArtContainer );
        }
        
        /// <summary>
        /// Injects the container into each component of type T in this object's hierarchy,
        /// including components on inactive objects.
        /// </summary>
        private void InjectAllChildren<T>( DiContainer container ) where T : Component
        {
            foreach( var comp in gameObject.GetComponentsInChildren<T>( true ) )
            { 
                container.Inject( comp );
            }            
        }

        public void ToggleHelp() 
        {
            _helpWindowContainer.SetActive( !_helpWindowContainer.activeSelf );
        }

        /// <summary>
        /// Registers the predicate, then clones the hidden template button under the template's
        /// parent; clicking the clone runs the same callback as the shortcut.
        /// </summary>
        private void AddAction( string helpText, Func<bool> check, Action callback ) 
        {
            _actions.Add( new KeyAction( check, callback ) );

            var helpGo = Instantiate( _helpWindowButtonPrefab, _helpWindowButtonPrefab.transform.parent, true );
            helpGo.SetActive( true );

            var button = helpGo.GetComponent<UIButton>();
            button.Text = helpText;
            button.OnClicked = callback;
        }

        private void Update()
        {
            foreach( var action in _actions ) 
            { 
                action.Update();
            }
        }

        /// <summary>
        /// Clears the previous spawn and rebuilds the current faction's contents under parent.
        /// Every object is moved to the first sibling as it is added, so later groups end up before
        /// earlier ones in the hierarchy. Empty break objects separate the commander group from the
        /// unit group.
        /// </summary>
        private void RefreshView( GameObject parent )
        {
            // Destroy takes effect at the end of the frame, so the old objects still sit under
            // parent until then.
            foreach( var go in _spawnedInstances ) 
            {
                Destroy( go );
            }
            _spawnedInstances.Clear();

            AddBreak( parent );

            // Commanders match on FactionIndex equal to the array index plus one, so _factions[0]
            // shows manifest faction 1.
            foreach ( var commanderDefinition in _wielderManifest.GetAll( false ).Where( x=>x.FactionIndex == _currentFaction + 1 ) )
            {
                // The prefab arrives through a callback. A null result is skipped, and a valid one
                // is parented and tracked like the direct spawns.
                commanderDefinition.InstantiatePrefab().Wait( result => 
                {
                    if ( result != null )
                    {
                        result.transform.SetParent( parent.transform );
                        result.transform.SetAsFirstSibling();
                        _spawnedInstances.Add( result );
                    }
                } );
            }

            AddBreak( parent );

            // Every unit slot is tried with every upgrade type. When GetUnitByIndex reports
            // exceeded, nothing is spawned for that combination, and units whose visual definition
            // has no adventure prefab are skipped too.
            var upgradeTypes = ( TroopUpgradeType[] )Enum.GetValues( typeof( TroopUpgradeType ) );

            var faction = _factionManifest.GetFactionByIndex( _currentFaction + 1 );

            for ( int unitIndex = 0; unitIndex < faction.UnitCount; unitIndex++ )
            {
                foreach ( var upgradeType in upgradeTypes )
                {
                    var unitDefinition = faction.GetUnitByIndex( unitIndex, upgradeType, out bool exceeded );
                    if ( !exceeded )
                    {
                        var visualUnitDefinition = _dataLoader.Load<VisualUnitDefinition>( unitDefinition.VisualsPath );

                        if ( visualUnitDefinition.AdventurePrefab != null )
                        {
                            var go = Instantiate( visualUnitDefinition.AdventurePrefab, parent.transform );
                            go.transform.SetAsFirstSibling();
                            _spawnedInstances.Add( go );
                        }
                    }
                }
            }
            // Layout runs 0.01 seconds later by method name, giving the deferred destroys time to
            // finish; renaming FinalizeScene breaks this silently.
            Invoke( "FinalizeScene", 0.01f );
        }

        /// <summary>
        /// Adds an empty object named break at the front of parent and tracks it, so the next
        /// refresh removes it.
        /// </summary>
        private void AddBreak( GameObject parent ) 
        {
            var go = new GameObject( "break" );
            go.transform.SetParent( parent.transform );
            go.transform.SetAsFirstSibling();
            _spawnedInstances.Add( go );
        }

        /// <summary>
        /// Distributes only the active faction root, then runs the emission debug installer's
        /// InjectAll.
        /// </summary>
        private void FinalizeScene() 
        { 
            _factions[ _currentFaction ].GetComponent<HorizontalObjectDistributor>().Distribute();
            GetComponent<Tools.Emission.EmissionDebugInstaller>().InjectAll();
        }
        
        /// <summary>
        /// Any index at or past the array length becomes 0, so pressing F on the last faction
        /// returns to the first. The method shows only the chosen root, respawns its contents, and
        /// uses the faction index as the background index. It then reapplies the current colour so
        /// the newly spawned objects take it.
        /// </summary>
        private void SetFaction( int faction )
        {
            _currentFaction = faction;
            if ( _currentFaction >= _factions.Length )
            {
                _currentFaction = 0;
            }
            _factions.ForEach( x => x.SetActive( false ) );
            _factions[ _currentFaction ].SetActive( true );

            RefreshView( _factions[ _currentFaction ] );
                       
            SetBackground( _currentFaction );

            SetTeamColor( _currentColor );
        }

        /// <summary>
        /// This parameterless overload exists for the name-based Invoke in Start, which cannot pass
        /// arguments.
        /// </summary>
        private void SetLevel() 
        {
            SetLevel( 1 );
        }

        /// <summary>
        /// Applies the level to every LevelController in the hierarchy, inactive ones included.
        /// </summary>
        private void SetLevel( int level )
        { 
            gameObject.GetComponentsInChildren<LevelController>( true ).ForEach( x => x.HandleLevelSet( -1, level ) );
        }

        /// <summary>
        /// This parameterless overload exists for the name-based Invoke in Start and resets the
        /// colour to 0.
        /// </summary>
        private void SetTeamColor() 
        {
            SetTeamColor( 0 );
        }

        /// <summary>
        /// With repeated C presses the colour goes 0, 1 and on up to 16, then -1, then back to 0.
        /// Each value is pushed to every TeamColorController, inactive ones included.
        /// </summary>
        private void SetTeamColor( int color ) 
        {
            _currentColor = color;
            if ( _currentColor > 16 ) 
            { 
                _currentColor = -1;
            }
            gameObject.GetComponentsInChildren<TeamColorController>( true ).ForEach( x => x.Color = _currentColor );
        }

        /// <summary>
        /// The counter starts at 0 and increments before use, so the first press applies the enum's
        /// second value. With three states, presses apply indices 1, 2, 0, 1 and so on, and each
        /// state goes to every ReplacementArtController, inactive ones included.
        /// </summary>
        private void CycleClaimState() 
        {
            var claimStates = ( MapEntityClaimState[] ) Enum.GetValues( typeof( MapEntityClaimState ) );
            _currentClaimState++;
            if ( _currentClaimState >= claimStates.Length ) 
            { 
                _currentClaimState = 0;
            }
            var nextState = claimStates[ _currentClaimState ];

            gameObject.GetComponentsInChildren<ReplacementArtController>( true ).ForEach( x => x.SetState( nextState ) );
        }

        /// <summary>
        /// The same cycle over BuildingState, using its own counter and applied to the same
        /// ReplacementArtController components.
        /// </summary>
        private void CycleBuildingState() 
        { 
            var buildingStates = ( BuildingState[] )Enum.GetValues( typeof( BuildingState ) );
            _currentBuildingState++;
            if ( _currentBuildingState >= buildingStates.Length )
            {
                _currentBuildingState = 0;
            }
            var nextState = buildingStates[ _currentBuildingState ];
            gameObject.GetComponentsInChildren<ReplacementArtController>( true ).ForEach( x => x.SetState( nextState ) );
        }

        /// <summary>
        /// Any index at or past the length becomes 0 rather than wrapping by modulo. Because
        /// SetFaction passes the faction index, faction index 3 with two backgrounds shows
        /// background 0.
        /// </summary>
        private void SetBackground( int index )
        {
            _currentBackground = index;
            if ( _currentBackground >= _backgrounds.Length ) 
            { 
                _currentBackground = 0;
            }
            _backgroundMaterial.mainTexture = _backgrounds[ _currentBackground ];
        }

        /// <summary>
        /// Flips one shared flag and applies it to every ResearchController, so all controllers end
        /// up in the same state even if some differed before.
        /// </summary>
        private void ToggleBuildingResearch() 
        {
            _researchToggle = !_researchToggle;
            gameObject.GetComponentsInChildren<ResearchController>( true ).ForEach( x => x.SetAll( _researchToggle ) );
        }
    }
}
