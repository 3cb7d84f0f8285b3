/*
 * Xunit tests that run cartography scenes and check their results. Each test builds a Runner from
 * a scene name and drives it with Step commands such as disable:, enable:, frames: and setting:.
 * It then inspects members read through Kit.Get, objects found through GameObject.Find or
 * FindObjectsOfType, and the log lines in EngineHost.Logs.
 */
using System.Linq;
using Example;
using Fennelia.AtmosphereNS;
using Fennelia.Cartography;
using Fennelia.Cartography.Effects;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Tools.Cartography;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class CartographyTests
    {
        /// <summary>
        /// Returns the renderer's _manager through Kit.Get. It is null in the scenes where the
        /// renderer refuses its setup, as the second test asserts.
        /// </summary>
        private static CartographyManager Manager(Runner runner) =>
            (CartographyManager)Kit.Get(runner.Find("Cartography Debug Renderer").GetComponent<CartographyDebugRenderer>(), "_manager");

        [Theory]
        [InlineData("cartography")]
        [InlineData("cartography-edit-mode")]
        public void RendererDrawsTheFilledMapThroughTheManager(string scene)
        {
            var runner = new Runner(scene);
            var manager = Manager(runner);
            var settings = ((CartographyManifest)Kit.Get(runner.Find("Cartography Debug Renderer").GetComponent<CartographyDebugRenderer>(), "_manifest")).Settings;

            // Both the play-mode scene and the edit-mode scene must give the same drawn cells,
            // drawn brushes and statistics percentage. Comparing them as one tuple makes a failure
            // show all three values.
            Assert.Equal((192, 384, 1f), (manager.DrawnCells, manager.DrawnBrushes, manager.Statistics.GetTypePercent(1, 3)));
            Assert.Equal((2, 2, 1), (settings.Terrain.TextureArray.depth, settings.Water.TextureArray.depth, settings.Roads.TextureArray.depth));
            // GameObject.Find skips inactive objects, so this also requires the decal object to be
            // active in the hierarchy.
            Assert.NotNull(GameObject.Find("_CartographyDecal"));
        }

        [Theory]
        [InlineData("cartography-no-manifest", "Error: NullReferenceException: Missing manifest!")]
        [InlineData("cartography-zero-size", "Error: InvalidOperationException: Size must be larger than zero!")]
        public void RendererRefusesAMissingManifestAndAZeroSize(string scene, string error)
        {
            var runner = new Runner(scene);

            // Distinct().Single() lets the same error line be logged more than once, but it fails
            // on any other log line.
            Assert.Equal(error, EngineHost.Logs.Distinct().Single());
            Assert.Null(Manager(runner));
        }

        [Fact]
        public void EffectCameraKeepsOneObjectAndFollowsTheAtmosphere()
        {
            var runner = new Runner("effect-camera");
            runner.Step("disable:Effect Camera");
            // After a disable and enable cycle, exactly one root may carry the lightmap name; a
            // second copy would fail Assert.Single.
            runner.Step("enable:Effect Camera");

            Assert.Single(EngineHost.Roots, x => x.name == "_CartographyLightmap");
            // One frame after the ambience colour changes, the camera data's background must
            // follow it. Color's default alpha of 1 gives the RGBA(1, 0, 0, 1) in the expected
            // string.
            Atmosphere.ambience.lightMapColor = new Color(1, 0, 0);
            runner.Step("frames:1");
            var camera = (ShaderPropertyEffectCamera)Kit.Get(runner.Find("Effect Camera").GetComponent<CartographyPropertyEffectCamera>(), "_effectCamera");
            Assert.Equal("_CartographyLightmap 256x256 background RGBA(1, 0, 0, 1)", camera.Data.ToString());
        }

        [Fact]
        public void VisualizersShowTheCamerasAndEachThemesSharesWhenTurnedOn()
        {
            var runner = new Runner("cartography-visualizers");
            // The visualizers start hidden, and FindObjectsOfType skips inactive objects, so no
            // faction panel may be found yet.
            Assert.False(runner.Find("Effect Camera Panel").activeSelf);
            Assert.Empty(Object.FindObjectsOfType<CartographySoundVisualizerFaction>());

            runner.Step("setting:ShowCartographyPropertyEffectCameraVisualizer=on");
            runner.Step("setting:ShowCartographyAudioVisualizer=on");
            Assert.Equal("_CartographyDecal", runner.Find("Decal").GetComponent<RawImage>().texture.name);
            Assert.StartsWith("_CartographyLightmapGround 256x256", runner.Find("Lightmap Ground Data").GetComponent<UITextMesh>().Text);

            var panels = Object.FindObjectsOfType<CartographySoundVisualizerFaction>();
            // Panels come back in the order FindObjectsOfType walks the roots and their trees,
            // which must put Temperate before Arid.
            Assert.Equal(new[] { "Temperate", "Arid" }, panels.Select(x => ((UITextMesh)Kit.Get(x, "_header")).Text));
            // For each faction panel, this collects the y scale of every active bar's image. Row 0
            // belongs to Temperate and row 1 to Arid, with nine bars each.
            var heights = panels.Select(x => x.GetComponentsInChildren<CartographySoundVisualizerBar>(false).Select(bar => ((Image)Kit.Get(bar, "_image")).transform.localScale.y).ToArray()).ToArray();
            Assert.Equal(new[] { 0.5f, 0, 0, 0.25f, 0.25f, 0.25f, 0.125f, 0, 0 }, heights[0]);
            Assert.Equal(new[] { 0f, 0.75f, 0.25f, 0, 0, 0, 0, 0.25f, 0.125f }, heights[1]);

            // Turning the audio setting off must deactivate or remove every faction panel again.
            runner.Step("setting:ShowCartographyAudioVisualizer=off");
            Assert.Empty(Object.FindObjectsOfType<CartographySoundVisualizerFaction>());
        }
    }
}
