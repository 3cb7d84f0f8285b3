using System;
using System.Linq;
using SongsOfConquest.Client;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Artifacts;
using Tools;
using Tools.Emission;
using UnityEngine;
using Zenject;
using static Example.Kit;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Six artifacts over two categories, two slots and the tier ranges; artifact 0 has padding,
        /// artifact 3 a wide "fx" child, artifact 4 an EmissionController.
        /// </summary>
        public static ArtifactManifest ArtifactManifest()
        {
            // Powers 5 and 10 fall in T1, 11 and 20 in T2, and 25 and 30 in T3, since both ends
            // are included. The pairs 10/11 and 20/21 sit on the tier edges, and T20 spans all
            // six.
            var powers = new[] { 5, 10, 11, 20, 25, 30 };
            // Together with the category rule below, artifacts 0, 2 and 4 are Minor and 1, 3 and 5
            // are Major. Each category holds both slots.
            var slots = new[] { ArtifactSlot.Head, ArtifactSlot.Hand, ArtifactSlot.Hand, ArtifactSlot.Head, ArtifactSlot.Head, ArtifactSlot.Hand };
            var prefabs = powers.Select((x, i) => Prefab($"Artifact {i}")).ToArray();
            foreach (var prefab in prefabs)
            {
                Body(prefab, 2);
            }

            Add<ObjectDistributorLayout>(prefabs[0], "_padding", 0.5f);
            // The 6 against the others' 2 makes artifact 3 the wide one.
            Body(Node("fx", prefabs[3]), 6);
            Add<EmissionController>(Node("Glow", prefabs[4]));

            // Each audio visual's Type is its index i. GetData matches that to Id i, so the two
            // arrays line up by position.
            return Asset<ArtifactManifest>("Artifact Manifest",
                "_artifacts", powers.Select((x, i) => new ArtifactData { Id = i, Power = x, Slot = slots[i], Category = i % 2 == 0 ? ArtifactCategory.Minor : ArtifactCategory.Major }).ToArray(),
                "_audioVisuals", prefabs.Select((x, i) => new ArtifactAudioVisual { Type = (ArtifactTypes)i, ArtifactPrefab = x }).ToArray(),
                "_tierRanges", new[]
                {
                    new ArtifactTierRange { tier = ArtifactTier.T1, min = 1, max = 10 },
                    new ArtifactTierRange { tier = ArtifactTier.T2, min = 11, max = 20 },
                    new ArtifactTierRange { tier = ArtifactTier.T3, min = 21, max = 30 },
                    new ArtifactTierRange { tier = ArtifactTier.T20, min = 1, max = 30 },
                });
        }

        public static EmissionManifest EmissionManifest() => Asset<EmissionManifest>("Emission Manifest", "_intensity", 2f);

        private static Action ArtifactPlayground(DiContainer container)
        {
            var root = Node("Artifact Playground");
            var controller = root.AddComponent<ArtifactPlaygroundSceneController>();
            Add<UITransform>(root);
            Add<HorizontalObjectDistributor>(root, "_maxWidth", 8f);
            Add<EmissionDebugInstaller>(root, "_manifest", EmissionManifest());

            var (background, helpWindow, helpButton) = Chrome(controller.ToggleHelp);
            var filters = Node("Filters");
            Set(controller,
                "_manifest", ArtifactManifest(),
                "_backgrounds", new[] { Texture("Day Backdrop"), Texture("Night Backdrop") },
                "_backgroundRenderer", background,
                "_helpWindowContainer", helpWindow,
                "_helpWindowButtonPrefab", helpButton,
                "_categoryDropdown", Add<UITextMeshDropdown>(Node("Category Dropdown", filters)),
                "_slotDropdown", Add<UITextMeshDropdown>(Node("Slot Dropdown", filters)),
                "_tierDropdown", Add<UITextMeshDropdown>(Node("Tier Dropdown", filters)));
            // There is nothing to run after activation.
            return null;
        }
    }
}
