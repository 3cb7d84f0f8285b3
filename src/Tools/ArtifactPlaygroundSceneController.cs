/*
 * Builds a preview scene that lays out artifact prefabs filtered by category, slot and power tier,
 * with keyboard and on-screen shortcuts for lighting, background and logging random draws. Start
 * fixes the global atmosphere, creates the randomizer and a private background material, fills the
 * three dropdowns from their enum values, registers the shortcuts and then draws the first view.
 * Each dropdown change stores one filter field and calls RefreshView. RefreshView clears the
 * children, spawns every matching prefab and schedules FinalizeScene to lay them out a moment
 * later. Update polls every registered KeyAction each frame.
 */
using SongsOfConquest;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Artifacts;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Tools
{
    public class ArtifactPlaygroundSceneController : MonoBehaviour
    {
        [SerializeField]
        private ArtifactManifest  _manifest;
        [SerializeField]
        private Texture2D[]       _backgrounds;
        [SerializeField]
        private MeshRenderer      _backgroundRenderer;
        [SerializeField]
        private GameObject        _helpWindowContainer;
        [SerializeField]
        private GameObject        _helpWindowButtonPrefab;
        [SerializeField]
        private UITextMeshDropdown _categoryDropdown;
        [SerializeField]
        private UITextMeshDropdown _slotDropdown;
        [SerializeField]
        private UITextMeshDropdown _tierDropdown;

        /// <summary>
        /// Pairs one key code with a callback through the legacy Input class; because GetKeyDown is
        /// used, holding the key fires the callback once, not every frame.
        /// </summary>
        class KeyAction
        {
            private readonly KeyCode _keyCode;
            private readonly Action _callback;

            public KeyAction( KeyCode keyCode, Action callback ) 
            {
                _keyCode        = keyCode;
                _callback       = callback;
            }

            public void Update() 
            {
                if ( Input.GetKeyDown( _keyCode ) ) 
                {
                    _callback?.Invoke();
                }
            }
        }

        /// <summary>
        /// Filled only by AddAction during Start and polled in registration order by Update.
        /// </summary>
        private List<KeyAction>     _actions = new List<KeyAction>();
        /// <summary>
        /// Index into _backgrounds; SetBackground resets it to 0 once it reaches the array length.
        /// </summary>
        private int                 _currentBackground;
        private Material            _backgroundMaterial;
                
        /// <summary>
        /// Filter fields read by RefreshView. A category or slot of None lets every value through,
        /// and the manifest turns the tier into an inclusive power range.
        /// </summary>
        private ArtifactTier        _tierToShow     = ArtifactTier.T20;
        private ArtifactCategory    _categoryToShow;
        private ArtifactSlot        _slotToShow;

        private ArtifactRandomizer  _randomizer;
        
        private void Start()
        {
            Fennelia.AtmosphereNS.Atmosphere.time = 1.0f;
            Fennelia.AtmosphereNS.Atmosphere.thunder = 0;
            Fennelia.AtmosphereNS.Atmosphere.wind = 0;
            Fennelia.AtmosphereNS.Atmosphere.rain = 0;

            _randomizer = new ArtifactRandomizer( _manifest, new DummyGameConfig() );

            // Gives the renderer its own material copy, so texture swaps made by SetBackground
            // stay on this renderer.
            _backgroundMaterial = Instantiate( _backgroundRenderer.material );
            _backgroundRenderer.material = _backgroundMaterial;
                        
            // The template is hidden first, so every clone made by AddAction starts inactive and
            // must be switched on; the help window starts closed.
            _helpWindowButtonPrefab.SetActive( false );
            _helpWindowContainer.SetActive( false );

            // Enum.GetValues returns values sorted by their underlying value, and the options are
            // built in that same order, so the dropdown index read in the handler indexes straight
            // back into this array.
            var categories = ( ArtifactCategory[] )Enum.GetValues( typeof( ArtifactCategory ) );
            var categoryOptions = categories.Select( x => new UITextMeshDropdown.Option( x.ToString() ) ).ToList();
            _categoryDropdown.SetDropdownOptions( categoryOptions );
            _categoryDropdown.OnDropdownValueChanged += () => 
            {
                SetCategory( categories[ _categoryDropdown.DropdownValue ] );
            };

            var slots = ( ArtifactSlot[] )Enum.GetValues( typeof( ArtifactSlot ) );
            var slotOptions = slots.Select( x => new UITextMeshDropdown.Option( x.ToString() ) ).ToList();
            _slotDropdown.SetDropdownOptions( slotOptions );
            _slotDropdown.OnDropdownValueChanged += () =>
            {
                SetSlot( slots[ _slotDropdown.DropdownValue ] );
            };

            var tiers = ( ArtifactTier[] )Enum.GetValues( typeof( ArtifactTier ) );
            var tierOptions = tiers.Select( x => new UITextMeshDropdown.Option( x.ToString() ) ).ToList();
            _tierDropdown.SetDropdownOptions( tierOptions );
            _tierDropdown.OnDropdownValueChanged += () =>
            {
                SetTier( tiers[ _tierDropdown.DropdownValue ] );
            };

            // Each shortcut becomes both a key binding and a help-window button. The time toggle
            // sends any value of 1 or more to 0 and anything lower to 1.
            AddAction( "[ T ] Toggle Day Time", KeyCode.T, () =>
            {
                Fennelia.AtmosphereNS.Atmosphere.time = Fennelia.AtmosphereNS.Atmosphere.time >= 1.0f ? 0.0f : 1.0f;
            } );
            
            AddAction( "[ B ] Toggle Background", KeyCode.B, () =>
            {
                SetBackground( _currentBackground + 1 );
            } );

            AddAction( "[ H ] Log Random Tier", KeyCode.H, () =>
            {
                LogRandomTier( ArtifactTier.T20 );
            } );

            AddAction( "[ J ] Log Random Low Tier", KeyCode.J, () =>
            {
                LogRandomTier( ArtifactTier.T1 );
            } );

            AddAction( "[ K ] Log Random Medium Tier", KeyCode.K, () =>
            {
                LogRandomTier( ArtifactTier.T2 );
            } );

            AddAction( "[ L ] Log Random High Tier", KeyCode.L, () =>
            {
                LogRandomTier( ArtifactTier.T3 );
            } );

            // Draws the first view with the field defaults, including tier T20.
            RefreshView();
        }

        private void SetTier( ArtifactTier tier )
        {
            _tierToShow = tier;
            RefreshView();
        }

        private void SetCategory( ArtifactCategory category ) 
        {
            _categoryToShow = category;
            RefreshView();
        }

        private void SetSlot( ArtifactSlot slot ) 
        {
            _slotToShow = slot;
            RefreshView();
        }

        /// <summary>
        /// Rebuilds the preview. It removes this object's current children, then keeps artifacts
        /// whose category and slot match (or whose filter is None) and whose Power lies within the
        /// tier range, both ends inclusive; a range of 10 to 20 keeps Power 10 and 20 but drops 21.
        /// One prefab is spawned per match.
        /// </summary>
        private void RefreshView() 
        {
            var uiTransform     = GetComponent<UITransform>();
            uiTransform.DestroyAllChildren( false );

            var tierRange = _manifest.GetTierRange( _tierToShow );
            var validArtifacts  = _manifest.GetAll()
                .Where( x => _categoryToShow == ArtifactCategory.None || x.Category == _categoryToShow )
                .Where( x => _slotToShow == ArtifactSlot.None || x.Slot == _slotToShow )
                .Where( x => x.Power >= tierRange.min && x.Power <= tierRange.max );

            foreach( var artifact in validArtifacts ) 
            { 
                // The artifact id is cast to ArtifactTypes to find its visual entry. Each prefab
                // is spawned 1000 units to the left and parented here, keeping that world position
                // until FinalizeScene arranges it.
                var artifactGo = Instantiate( _manifest.GetAudioVisual( ( ArtifactTypes )artifact.Id ).ArtifactPrefab, Vector3.left * 1000.0f, Quaternion.identity );
                artifactGo.transform.SetParent( transform );
            }

            // Layout runs 0.01 seconds later through a name-based Invoke, so renaming
            // FinalizeScene breaks this without any compile error.
            Invoke( @"FinalizeScene", 0.01f );
        }

        /// <summary>
        /// Spreads the spawned children horizontally, then runs InjectAll on the emission debug
        /// installer.
        /// </summary>
        private void FinalizeScene()
        {
            GetComponent<HorizontalObjectDistributor>().Distribute();
            GetComponent<Tools.Emission.EmissionDebugInstaller>().InjectAll();
        }

        /// <summary>
        /// Flips the help window between shown and hidden.
        /// </summary>
        public void ToggleHelp()
        {
            _helpWindowContainer.SetActive( !_helpWindowContainer.activeSelf );
        }

        /// <summary>
        /// Registers the key, then clones the hidden template button under the template's own
        /// parent; clicking the clone runs the same callback as the key.
        /// </summary>
        private void AddAction( string helpText, KeyCode keyCode, Action callback )
        {
            _actions.Add( new KeyAction( keyCode, callback ) );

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
        /// Any index at or past the array length becomes 0, so with three backgrounds repeated B
        /// presses show 1, 2, 0, 1.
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
        /// Draws one random artifact of the given tier with no category filter, seeded from real
        /// time since startup. It logs the artifact type, its Power and the tier's power range.
        /// </summary>
        private void LogRandomTier( ArtifactTier tier ) 
        { 
            var tierRange = _manifest.GetTierRange( tier );
            var artifactType = _randomizer.GetRandom( Fennelia.Utilities.ContentProfileType.Standard, (int)Time.realtimeSinceStartup * 1000, tier, ArtifactCategory.None );
            var artifact = _manifest.GetData( artifactType );
            Debug.Log( $"Random artifact of tier {tier} ({tierRange.min}-{tierRange.max}): {artifactType} ({artifact.Power})" );
        }
    }
}
