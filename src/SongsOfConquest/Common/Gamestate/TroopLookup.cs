/*
 * Finds a troop's unit definition by taking its faction from the faction lookup, then its unit by
 * index at the referenced upgrade.
 */
using SongsOfConquest.Common.Gamestate.Faction;
using SongsOfConquest.Common.Gamestate.Unit;

namespace SongsOfConquest.Common.Gamestate
{
    /// <summary>
    /// Finds troops in the factions' units.
    /// </summary>
    public class TroopLookup : ITroopLookup
    {
        private readonly IFactionLookup _factionLookup;

        public TroopLookup(IFactionLookup factionLookup)
        {
            _factionLookup = factionLookup;
        }

        /// <summary>
        /// The exceeded flag is discarded, so for an upgrade the unit lacks, this returns null
        /// rather than failing here.
        /// </summary>
        public IUnitDefinition GetDefinition(TroopReference reference) =>
            _factionLookup.GetFaction(reference.Faction).GetUnitByIndex(reference.Index, reference.Upgrade, out _);
    }
}
