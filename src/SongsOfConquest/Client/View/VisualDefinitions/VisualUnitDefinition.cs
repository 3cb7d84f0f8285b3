/*
 * Exposes a unit's serialized adventure prefab through a read-only property.
 */
using UnityEngine;

namespace SongsOfConquest.Client.View.VisualDefinitions
{
    /// <summary>
    /// A unit's visuals.
    /// </summary>
    public class VisualUnitDefinition : ScriptableObject
    {
        [SerializeField]
        private GameObject _adventurePrefab;

        public GameObject AdventurePrefab => _adventurePrefab;
    }
}
