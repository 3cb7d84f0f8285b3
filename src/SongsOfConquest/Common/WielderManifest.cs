/*
 * Holds the commander definitions as a serialized array and lets callers filter them by faction
 * index, seeing each only through ICommanderDefinition. A definition hands out its portrait sprite
 * and a new instance of its prefab, each wrapped in a LoadHandle.
 */
using System.Collections.Generic;
using System.Linq;
using Fennelia.Utilities;
using UnityEngine;

namespace SongsOfConquest.Common
{
    public enum CommanderPortraitType
    {
        Standard,
    }

    /// <summary>
    /// A commander: its faction, portrait and adventure prefab.
    /// </summary>
    public interface ICommanderDefinition
    {
        int FactionIndex { get; }
        Vector2 PortraitPivotOffset { get; }

        LoadHandle<Sprite> LoadPortrait(CommanderPortraitType type);
        LoadHandle<GameObject> InstantiatePrefab();
    }

    public class CommanderDefinition : ScriptableObject, ICommanderDefinition
    {
        [SerializeField]
        private int _factionIndex;
        [SerializeField]
        private Sprite _portrait;
        [SerializeField]
        private Vector2 _portraitPivotOffset;
        [SerializeField]
        private GameObject _prefab;

        public int FactionIndex => _factionIndex;
        public Vector2 PortraitPivotOffset => _portraitPivotOffset;

        public LoadHandle<Sprite> LoadPortrait(CommanderPortraitType type) => new LoadHandle<Sprite>(_portrait);

        /// <summary>
        /// Hands on null for a commander without a prefab.
        /// </summary>
        public LoadHandle<GameObject> InstantiatePrefab() => new LoadHandle<GameObject>(_prefab == null ? null : Instantiate(_prefab));
    }

    /// <summary>
    /// Every commander; faction 0 is the neutral faction.
    /// </summary>
    public class WielderManifest : ScriptableObject
    {
        [SerializeField]
        private CommanderDefinition[] _commanders = new CommanderDefinition[0];

        /// <summary>
        /// The filter is lazy, so the array is read only when the result is enumerated. A faction
        /// with no commanders gives an empty sequence.
        /// </summary>
        public IEnumerable<ICommanderDefinition> GetByFaction(int faction) => _commanders.Where(x => x.FactionIndex == faction);

        /// <summary>
        /// With includeNeutral true every commander passes; with false, those whose FactionIndex is
        /// 0 are dropped.
        /// </summary>
        public IEnumerable<ICommanderDefinition> GetAll(bool includeNeutral) => _commanders.Where(x => includeNeutral || x.FactionIndex != 0);
    }
}
