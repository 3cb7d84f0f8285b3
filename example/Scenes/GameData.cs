using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.View.VisualDefinitions;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate.Faction;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using static Example.Kit;

namespace Example
{
    /// <summary>
    /// The factions, units, commanders and texts that the playgrounds and previews load: faction 0
    /// is neutral with no units; factions 1 to 4 have three units each, the first with all three
    /// upgrades, the others without a super upgrade, the third without an adventure prefab.
    /// </summary>
    public static class GameData
    {
        private static readonly List<LocalizationTable.Entry> _texts = new List<LocalizationTable.Entry>();
        private static LocalizationTable _table;

        /// <summary>
        /// Adds a text to the table that Install put in place, and hands back its key.
        /// </summary>
        public static string Text(string key, string text)
        {
            _texts.Add(new LocalizationTable.Entry { Key = key, Text = text });
            Set(_table, "_entries", _texts.ToArray());
            return key;
        }

        /// <summary>
        /// Puts the faction manifest, the units' visuals and the texts where the game loads them.
        /// </summary>
        public static (FactionManifest factions, WielderManifest wielders) Install()
        {
            _texts.Clear();
            _table = Asset<LocalizationTable>("Texts");
            EngineHost.AddResource(LocalizationTable.ResourcePath, _table);
            var factions = Enumerable.Range(0, 5).Select(f => new FactionDefinition
            {
                NameKey = Text($"FACTION_{f}", f == 0 ? "Neutral" : $"Faction {f}"),
                Units = Enumerable.Range(0, f == 0 ? 0 : 3).Select(u => new UnitUpgrades
                {
                    Vanilla = Unit(f, u, TroopUpgradeType.None),
                    Upgraded = Unit(f, u, TroopUpgradeType.Upgraded),
                    SuperUpgraded = u == 0 ? Unit(f, u, TroopUpgradeType.SuperUpgraded) : null,
                }).ToArray(),
            }).ToArray();

            var commanders = Enumerable.Range(0, 5).Select(f => Commander($"Commander {f}", f, MapEntity($"Commander {f}")))
                .Append(Commander("Commander 1 Without Prefab", 1, null)).ToArray();

            var manifest = Asset<FactionManifest>("Faction Manifest", "_factions", factions);
            EngineHost.AddResource(FactionManifest.ResourcePath, manifest);
            return (manifest, Asset<WielderManifest>("Wielder Manifest", "_commanders", commanders));
        }

        private static UnitDefinition Unit(int faction, int unit, TroopUpgradeType upgrade)
        {
            var name = $"Unit {faction}.{unit} {upgrade}";
            var visualsPath = $"Units/{faction}/{unit}/{upgrade}";
            EngineHost.AddResource(visualsPath, Asset<VisualUnitDefinition>(name, "_adventurePrefab", unit == 2 ? null : MapEntity(name)));
            return Asset<UnitDefinition>(name, "_nameKey", Text(name.ToUpper(), name), "_visualsPath", visualsPath, "_portrait", Sprite(name, 48, 48));
        }

        private static CommanderDefinition Commander(string name, int faction, GameObject prefab) =>
            Asset<CommanderDefinition>(name, "_factionIndex", faction, "_portrait", Sprite(name, 80, 100), "_portraitPivotOffset", new Vector2(8, -20), "_prefab", prefab);

        /// <summary>
        /// A blank map entity with every controller the playgrounds drive: team colour, three
        /// levels, replacement art, a research marker and a glowing part.
        /// </summary>
        public static GameObject MapEntity(string name)
        {
            var prefab = Prefab(name);
            Add<ReplacementArtController>(prefab, "_renderer", Body(prefab, 2, new Material { name = name }));
            Add<TeamColorController>(prefab);
            Add<LevelController>(prefab, "_levels", new[] { Node("Level 1", prefab), Node("Level 2", prefab, false), Node("Level 3", prefab, false) });
            Add<ResearchController>(prefab, "_markers", new[] { Node("Research", prefab, false) });
            Add<EmissionController>(Node("Glow", prefab));
            return prefab;
        }
    }
}
