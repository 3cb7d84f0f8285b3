/*
 * Builds two scenes in code, and each hands back no action to run afterwards. FactionPortraits
 * installs the game data and puts a FactionPortraitDebugger on a new canvas. It then builds one
 * portrait button to serve as the debugger's prefab, makes a build-site asset for factions 1 to 4,
 * and fills the debugger's fields with these and with the UI it needs. PixelTroops installs the
 * game data and builds a PixelTroopUIPlayground over two framed troop portraits and the controls
 * that step through factions and troops. Neither uses the container passed in.
 */
using System;
using System.Linq;
using SongsOfConquest.Client.Adventure.UI;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.GameActions;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static Example.Kit;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// A building with a portrait and a pivot for each of its levels.
        /// </summary>
        private static MapEntityBlueprint Building(string name, int levels) =>
            Asset<MapEntityBlueprint>(name,
                "_nameKey", GameData.Text(name.ToUpper(), name),
                "_portraits", Enumerable.Range(1, levels).Select(x => Sprite($"{name} Level {x}", 96 + x * 16, 64)).ToArray(),
                "_portraitPivots", Enumerable.Range(1, levels).Select(x => new Vector2(0.5f, 0.1f * x)).ToArray(),
                "_largePortraitScale", 3f);

        /// <summary>
        /// Adds the behaviour to the given object, with an image and a text under that same object
        /// as its _portrait and _stackSize fields, the two that LoadTroop writes to.
        /// </summary>
        private static TroopPortraitBehavior TroopPortrait(GameObject parent) =>
            Add<TroopPortraitBehavior>(parent, "_portrait", Image("Portrait", parent), "_stackSize", Text("Stack Size", parent));

        private static Action FactionPortraits(DiContainer container)
        {
            // Of the installed data, only the wielder manifest is kept; it goes into the
            // debugger's _wielderManifest field.
            var (_, wielders) = GameData.Install();
            var canvas = Node("Faction Portraits");
            var debugger = canvas.AddComponent<FactionPortraitDebugger>();

            var button = Button("Portrait Button", canvas).gameObject;
            var building = Node("Building", button);
            var commander = Node("Commander", button);
            var troop = Node("Troop", button);
            // The button carries one container and one portrait each for building, commander and
            // troop, so the debugger can fill whichever of them a button shows.
            var portraitButton = Add<FactionPortraitButton>(button,
                "_buildingContainer", building, "_buildingPortrait", Image("Building Portrait", building),
                "_commanderContainer", commander, "_commanderPortrait", Image("Commander Portrait", commander),
                "_troopContainer", troop, "_troopPortrait", TroopPortrait(troop));

            // Each faction from 1 to 4 can build a farm and a mine of two levels. For Farm 1, the
            // level portraits are 112 and 128 pixels wide, and the pivots sit at heights 0.1 and
            // 0.2.
            var buildSites = Asset<BuildMapEntityActionProvider>("Build Sites", "_all", Enumerable.Range(1, 4).Select(x => new BuildMapEntityActionProvider.FactionEntities
            {
                FactionId = x,
                AvailableMapEntities = new[] { $"Farm {x}", $"Mine {x}" }.Select(name => new BuildMapEntityActionProvider.AvailableMapEntity { MapEntityBlueprint = Building(name, 2) }).ToArray(),
            }).ToArray());

            // The town blueprints get three levels each, one more than the build-site entities.
            Set(debugger,
                "_buttonPrefab", portraitButton,
                "_largeMapEntityPortrait", Image("Large Portrait", canvas),
                "_townListPortrait", Image("Town List Portrait", canvas),
                "_previousFactionButton", Button("Previous Faction", canvas),
                "_reloadButton", Button("Reload", canvas),
                "_nextFactionButton", Button("Next Faction", canvas),
                "_buildingName", Text("Building Name", canvas),
                "_factionName", Text("Faction Name", canvas),
                "_buttonContainer", Add<UITransform>(Node("Button Container", canvas)),
                "_levelDownButton", UIButton("Level Down", canvas, "-"),
                "_levelText", Text("Level", canvas),
                "_levelUpButton", UIButton("Level Up", canvas, "+"),
                "_buildsiteProviders", new[] { buildSites },
                "_arleonTownBlueprint", Building("Town 1", 3),
                "_lothTownBlueprint", Building("Town 2", 3),
                "_ranaTownBlueprint", Building("Town 4", 3),
                "_baryaTownBlueprint", Building("Town 3", 3),
                "_wielderManifest", wielders);
            return null;
        }

        private static Action PixelTroops(DiContainer container)
        {
            GameData.Install();
            var root = Node("Pixel Troops");
            var playground = root.AddComponent<PixelTroopUIPlayground>();
            // The content goes to the playground as _showOnStart, and the Loading node as
            // _hideOnStart.
            var content = Node("Content", root, false);
            for (var i = 0; i < 2; i++)
            {
                var frame = Node($"Portrait Frame {i}", content);
                Add<TeamColorController>(frame, "_color", 5);
                TroopPortrait(Node("Troop Portrait", frame));
            }

            // The faction index text starts at 1 and the troop index text at 0.
            Set(playground,
                "_name", Text("Name", content),
                "_factionIndex", Text("Faction Index", content, "1"),
                "_factionDownButton", UIButton("Faction Down", content, "<"),
                "_factionUpButton", UIButton("Faction Up", content, ">"),
                "_troopIndexText", Text("Troop Index", content, "0"),
                "_troopIndexDownButton", UIButton("Troop Down", content, "<"),
                "_troopIndexUpButton", UIButton("Troop Up", content, ">"),
                "_upgraded", Add<Toggle>(Node("Upgraded", content)),
                "_hideOnStart", Node("Loading", root),
                "_showOnStart", content);
            return null;
        }
    }
}
