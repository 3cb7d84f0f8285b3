/*
 * Runs a test scene that shows one faction's wielder, troop and building prefabs in 16 team
 * colours side by side. Start fixes the atmosphere, gives the background renderer its own material
 * copy, shows the first faction, and binds keys; each binding also gets a cloned help button with
 * the same callback. Switching faction clears the three containers and spawns new instances
 * through coroutines that set each colour after the frame ends. After a short delay it lays out
 * each container and re-injects emission controllers.
 */
using System.Collections;
using System.Collections.Generic;
using Fennelia.AtmosphereNS;
using SongsOfConquest;
using SongsOfConquest.Client.MapEntities;
using Tools.Emission;
using UnityEngine;

namespace Tools
{
    public class TeamColorPlaygroundSceneController : MonoBehaviour
    {
        /// <summary>
        /// RefreshView uses indices 0, 1 and 2 for wielders, troops and buildings, and
        /// FinalizeScene expects every entry to carry a HorizontalObjectDistributor.
        /// </summary>
        [SerializeField] private GameObject[] _containers;
        [SerializeField] private FactionEntry[] _factionEntries;
        [SerializeField] private Texture2D[] _backgrounds;
        [SerializeField] private MeshRenderer _backgroundRenderer;
        [SerializeField] private GameObject _helpWindowContainer;
        [SerializeField] private GameObject _helpWindowButtonPrefab;
        
        /// <summary>
        /// Both indices wrap back to 0 once they reach their array's length.
        /// </summary>
        private int _currentFaction;
        private int _currentBackground;
        private Material _backgroundMaterial;

        [System.Serializable]
        private class FactionEntry
        {
            public GameObject wielder;
            public GameObject troop;
            public GameObject building;
        }

        /// <summary>
        /// Pairs a key with a callback. It is polled every frame and fires only on the frame the
        /// key goes down.
        /// </summary>
        private class KeyAction
        {
            private readonly KeyCode _keyCode;
            private readonly System.Action _callback;

            public KeyAction(KeyCode keyCode, System.Action callback)
            {
                _keyCode = keyCode;
                _callback = callback;
            }
            
            public void Update()
            {
                if(Input.GetKeyDown(_keyCode))
                    _callback?.Invoke();
            }
        }

        private void Start()
        {
            Atmosphere.time = 1f;
            Atmosphere.thunder = 0;
            Atmosphere.wind = 0;
            Atmosphere.rain = 0;

            // Assigning a copy lets SetBackground change mainTexture on this renderer's own
            // material.
            _backgroundMaterial = Instantiate(_backgroundRenderer.material);
            _backgroundRenderer.material = _backgroundMaterial;
            // Runs SetLevel by name after 0.1 seconds; the parameterless overload applies level 1
            // once the first instances exist.
            Invoke("SetLevel", 0.1f);
            // Also sets background 0, because SetBackground follows the faction index.
            SetFaction(0);
            // The prefab stays hidden as a template; AddAction clones it into the same parent and
            // activates each clone.
            _helpWindowButtonPrefab.SetActive(false);
            _helpWindowContainer.SetActive(false);
            
            AddAction("[ F ] Toggle Faction", KeyCode.F, () =>
            {
                SetFaction(_currentFaction + 1);
            });
            AddAction("[ 1 ] Set Building Level 1", KeyCode.Alpha1, () =>
            {
                SetLevel(1);
            });
            AddAction("[ 2 ] Set Building Level 2", KeyCode.Alpha2, () =>
            {
                SetLevel(2);
            });
            AddAction("[ 3 ] Set Building Level 3", KeyCode.Alpha3, () =>
            {
                SetLevel(3);
            });
            AddAction("[ 4 ] Set Building Level 4", KeyCode.Alpha4, () =>
            {
                SetLevel(4);
            });
            AddAction("[ 5 ] Set Building Level 5", KeyCode.Alpha5, () =>
            {
                SetLevel(5);
            });
            AddAction("[ 6 ] Toggle Day Time", KeyCode.Alpha6, () =>
            {
                // Any value below 1 becomes 1, and 1 or more becomes 0.
                Atmosphere.time = Atmosphere.time < 1 ? 1 : 0;
            });
            AddAction("[ 7 ] Toggle Wind", KeyCode.Alpha7, () =>
            {
                Atmosphere.wind = Atmosphere.wind < 1 ? 1 : 0;
            });
            AddAction("[ B ] Toggle Background", KeyCode.B, () =>
            {
                SetBackground(_currentBackground + 1);
            });
        }

        public void ToggleHelp()
        {
            _helpWindowContainer.SetActive(!_helpWindowContainer.activeSelf);
        }
        
        private readonly List<KeyAction> _actions = new List<KeyAction>();
        private void AddAction(string helpText, KeyCode keyCode, System.Action callback)
        {
            _actions.Add(new KeyAction(keyCode, callback));
            // Passing true keeps the clone at the template's world placement under the shared
            // parent.
            var helpButton = Instantiate(_helpWindowButtonPrefab, _helpWindowButtonPrefab.transform.parent, true);
            helpButton.SetActive(true);
            var helpButtonComponent = helpButton.GetComponent<SongsOfConquest.Client.UI.UIButton>();
            helpButtonComponent.Text = helpText;
            // Clicking the button runs the same callback as pressing its key.
            helpButtonComponent.OnClicked = callback;
        }

        private void Update()
        {
            foreach (var action in _actions)
            {
                action.Update();
            }
        }

        private void RefreshView()
        {
            foreach (var container in _containers)
            {
                // Destroy takes effect at the end of the frame, so old children linger until then.
                DestroyAllChildren(container);
            }

            var faction = _factionEntries[_currentFaction];
            
            // Each container gets one instance per colour index from 0 to 15, so 16 of each
            // prefab.
            for (var color = 0; color < 16; color++)
            {
                StartCoroutine(InstantiateObject(faction.wielder, _containers[0].transform, color));
                StartCoroutine(InstantiateObject(faction.troop, _containers[1].transform, color));
                StartCoroutine(InstantiateObject(faction.building, _containers[2].transform, color));
            }
            
            // The delay lets the destroyed children leave and the new instances exist before
            // Distribute measures them.
            Invoke("FinalizeScene", 0.01f);
        }

        private IEnumerator InstantiateObject(GameObject prefab, Transform parent, int color)
        {
            var obj = Instantiate(prefab, parent);
            // The colour is applied only after the current frame ends, not right when the object
            // is instantiated.
            yield return new WaitForEndOfFrame();
            if (obj.TryGetComponent<TeamColorController>(out var teamController))
            {
                teamController.Color = color;
            }
        }

        private void FinalizeScene()
        {
            foreach (var container in _containers)
            {
                container.GetComponent<HorizontalObjectDistributor>().Distribute();
            }

            GetComponent<EmissionDebugInstaller>().InjectAll();
        }

        private void SetFaction(int faction)
        {
            _currentFaction = faction;
            // Example: with 3 entries, pressing F on index 2 wraps back to 0.
            if (_currentFaction >= _factionEntries.Length)
                _currentFaction = 0;
            RefreshView();
            // Each faction switch therefore also resets the background to the matching index.
            SetBackground(_currentFaction);
        }

        private void SetLevel()
        {
            SetLevel(1);
        }

        private void SetLevel(int level)
        {
            // Includes inactive level controllers, so hidden buildings also receive the level.
            gameObject.GetComponentsInChildren<LevelController>(true).ForEach(x => x.HandleLevelSet(-1, level));
        }

        private void SetBackground(int index)
        {
            _currentBackground = index;
            // Example: with 2 backgrounds, pressing B on index 1 returns to 0.
            if (_currentBackground >= _backgrounds.Length)
                _currentBackground = 0;
            _backgroundMaterial.mainTexture = _backgrounds[_currentBackground];
        }

        private void DestroyAllChildren(GameObject g)
        {
            foreach (Transform child in g.transform)
                Destroy(child.gameObject);
        }
    }
}
