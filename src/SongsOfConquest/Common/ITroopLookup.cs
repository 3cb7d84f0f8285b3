using SongsOfConquest.Common.Gamestate.Unit;

namespace SongsOfConquest.Common
{
    /// <summary>
    /// Finds the unit definition of a troop.
    /// </summary>
    public interface ITroopLookup
    {
        IUnitDefinition GetDefinition(TroopReference reference);
    }
}
