using System.Collections.Generic;
using System.Linq;
using Fennelia.GameConfig;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Localization;

namespace SongsOfConquest.Common.Gamestate.Faction
{
    /// <summary>
    /// Answers questions about the factions.
    /// </summary>
    public interface IFactionLookup
    {
        int FactionCount { get; }

        FactionDefinition GetFaction(int index);

        /// <summary>
        /// Each unit of the faction, at no upgrade.
        /// </summary>
        List<IUnitDefinition> GetAllUnits(int faction);
    }

    /// <summary>
    /// Answers from the faction manifest, loaded through the data loader; the settings, config
    /// and localization are not read.
    /// </summary>
    public class FactionLookup : IFactionLookup
    {
        private readonly FactionManifest _manifest;

        public FactionLookup(IDataLoader dataLoader, IClientSettings settings, IGameConfig gameConfig, ILocalizationHandler localization)
        {
            _manifest = dataLoader.Load<FactionManifest>(FactionManifest.ResourcePath);
        }

        public int FactionCount => _manifest.FactionCount;

        public FactionDefinition GetFaction(int index) => _manifest.GetFactionByIndex(index);

        public List<IUnitDefinition> GetAllUnits(int faction) => GetFaction(faction).Units.Select(x => (IUnitDefinition)x.Vanilla).ToList();
    }
}
