/*
 * Names a troop by faction, unit index and upgrade tier; only the stack size can change after
 * construction.
 */
namespace SongsOfConquest.Common
{
    public enum TroopUpgradeType
    {
        None,
        Upgraded,
        SuperUpgraded,
    }

    /// <summary>
    /// A stack of one faction's unit at one upgrade.
    /// </summary>
    public struct TroopReference
    {
        public TroopReference(int faction, int index, TroopUpgradeType upgrade)
        {
            Faction = faction;
            Index = index;
            Upgrade = upgrade;
            Size = 0;
        }

        public int Faction { get; }
        public int Index { get; }
        public TroopUpgradeType Upgrade { get; }
        /// <summary>
        /// Because this is a struct, each copy has its own Size, so setting it on a copy leaves the
        /// original unchanged.
        /// </summary>
        public int Size { get; set; }
    }
}
