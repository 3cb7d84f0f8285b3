using UnityEngine;

namespace SongsOfConquest.Common.Gamestate.Unit
{
    /// <summary>
    /// A unit at one upgrade: its name key, portrait and the path of its visuals.
    /// </summary>
    public interface IUnitDefinition
    {
        string NameKey { get; }
        string VisualsPath { get; }
        Sprite Portrait { get; }
    }

    public class UnitDefinition : ScriptableObject, IUnitDefinition
    {
        [SerializeField]
        private string _nameKey;
        [SerializeField]
        private string _visualsPath;
        [SerializeField]
        private Sprite _portrait;

        public string NameKey => _nameKey;
        public string VisualsPath => _visualsPath;
        public Sprite Portrait => _portrait;
    }

    /// <summary>
    /// One unit's definitions by upgrade; an upgrade the unit lacks is null.
    /// </summary>
    [System.Serializable]
    public class UnitUpgrades
    {
        public UnitDefinition Vanilla;
        public UnitDefinition Upgraded;
        public UnitDefinition SuperUpgraded;
    }
}
