using System;
using System.Linq;
using SongsOfConquest.Client.MapEntities;
using Tools;
using Tools.Capture;
using Tools.Emission;
using UnityEngine;
using Zenject;
using static Example.Kit;

namespace Example
{
    public static partial class Scenes
    {
        private static Action FactionPlayground(DiContainer container)
        {
            var root = Node("Faction Playground");
            var controller = root.AddComponent<FactionPlaygroundSceneController>();
            Add<EmissionDebugInstaller>(root, "_manifest", EmissionManifest());
            // Four containers named "Faction 1" to "Faction 4". Each gets a backdrop named after
            // it below.
            var factions = Enumerable.Range(1, 4).Select(x => Add<HorizontalObjectDistributor>(Node($"Faction {x}", root), "_maxWidth", 12f).gameObject).ToArray();

            var (background, helpWindow, helpButton) = Chrome(controller.ToggleHelp);
            var (factionManifest, wielderManifest) = GameData.Install();
            Set(controller,
                "_factions", factions,
                "_backgrounds", factions.Select(x => Texture($"{x.name} Backdrop")).ToArray(),
                "_backgroundRenderer", background,
                "_helpWindowContainer", helpWindow,
                "_helpWindowButtonPrefab", helpButton,
                "_replacementArtProjectInstaller", Asset<ReplacementArtProjectInstaller>("Replacement Art",
                    "_claimStateArt", new[] { Texture("Unclaimed Art"), Texture("Claimed Art") },
                    "_buildingStateArt", new[] { Texture("Intact Art"), Texture("Ruined Art") }),
                "_wielderManifest", wielderManifest,
                "_factionManifest", factionManifest);
            return null;
        }

        private static Action TeamColorPlayground(DiContainer container)
        {
            var root = Node("Team Color Playground");
            var controller = root.AddComponent<TeamColorPlaygroundSceneController>();
            Add<EmissionDebugInstaller>(root, "_manifest", EmissionManifest());
            var containers = new[] { "Wielders", "Troops", "Buildings" }.Select(x => Add<HorizontalObjectDistributor>(Node(x, root), "_maxWidth", 18f).gameObject).ToArray();

            // FactionEntry is a non-public nested type, so it is built by reflection. Renaming it
            // or its fields breaks this only at run time.
            var entryType = typeof(TeamColorPlaygroundSceneController).GetNestedType("FactionEntry", System.Reflection.BindingFlags.NonPublic);
            // Two entries: Wielder 1 to 2, Troop 1 to 2 and Building 1 to 2.
            var entries = Array.CreateInstance(entryType, 2);
            for (var i = 0; i < entries.Length; i++)
            {
                entries.SetValue(Entry(typeof(TeamColorPlaygroundSceneController), "FactionEntry",
                    "wielder", GameData.MapEntity($"Wielder {i + 1}"), "troop", GameData.MapEntity($"Troop {i + 1}"), "building", GameData.MapEntity($"Building {i + 1}")), i);
            }

            var (background, helpWindow, helpButton) = Chrome(controller.ToggleHelp);
            Set(controller,
                "_containers", containers,
                "_factionEntries", entries,
                "_backgrounds", new[] { Texture("First Backdrop"), Texture("Second Backdrop"), Texture("Third Backdrop") },
                "_backgroundRenderer", background,
                "_helpWindowContainer", helpWindow,
                "_helpWindowButtonPrefab", helpButton);

            // One camera object carries all three camera tools.
            var camera = Node("Debug Camera");
            Add<DebugCameraPanner>(camera);
            Add<EditorCameraPanner>(camera);
            Add<SpecialEffectsTool>(camera);
            return null;
        }
    }
}
