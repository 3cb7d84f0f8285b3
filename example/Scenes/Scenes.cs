using System;
using System.Collections.Generic;
using Zenject;

namespace Example
{
    /// <summary>
    /// Every scene by name: each builds its objects and assets, may bind what the scene needs, and
    /// may hand back what to do once the scene is active.
    /// </summary>
    public static partial class Scenes
    {
        public static readonly Dictionary<string, Func<DiContainer, Action>> All = new Dictionary<string, Func<DiContainer, Action>>
        {
            ["artifact-playground"] = ArtifactPlayground,
            ["faction-playground"] = FactionPlayground,
            ["team-color-playground"] = TeamColorPlayground,
            ["faction-portraits"] = FactionPortraits,
            ["pixel-troops"] = PixelTroops,
            ["cartography"] = Cartography(true, 16, 12, true),
            ["cartography-edit-mode"] = Cartography(true, 16, 12, false),
            ["cartography-no-manifest"] = Cartography(false, 16, 12, true),
            ["cartography-zero-size"] = Cartography(true, 0, 0, true),
            ["effect-camera"] = EffectCamera,
            ["cartography-visualizers"] = CartographyVisualizers,
            ["pathfinder-labels"] = PathfinderLabels,
        };
    }
}
