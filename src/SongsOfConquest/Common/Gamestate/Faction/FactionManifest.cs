using System;
using SongsOfConquest.Common.Gamestate.Unit;
using UnityEngine;

namespace SongsOfConquest.Common.Gamestate.Faction
{
    /// <summary>
    /// A faction's name key and units.
    /// </summary>
    [Serializable]
    public class FactionDefinition
    {
        public string NameKey;
        public UnitUpgrades[] Units = new UnitUpgrades[0];

        public int UnitCount => Units.Length;

        public UnitUpgrades GetUnit(int index) => Units[index];

        /// <summary>
        /// exceeded is true when the unit has no definition for that upgrade.
        /// </summary>
        public IUnitDefinition GetUnitByIndex(int index, TroopUpgradeType upgrade, out bool exceeded)
        {
            var unit = Units[index];
            var definition = upgrade == TroopUpgradeType.None ? unit.Vanilla
                : upgrade == TroopUpgradeType.Upgraded ? unit.Upgraded : unit.SuperUpgraded;
            exceeded = definition == null;
            return definition;
        }
    }

    /// <summary>
    /// Every faction by index: 0 is the neutral faction, 1 to 4 the playable ones.
    /// </summary>
    public class FactionManifest : ScriptableObject
    {
        public const string ResourcePath = "Factions/FactionManifest";

        [SerializeField]
        private FactionDefinition[] _factions = new FactionDefinition[0];

        public int FactionCount => _factions.Length;

        public FactionDefinition GetFactionByIndex(int index) => _factions[index];
    }
}
