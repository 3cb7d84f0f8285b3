using System.Linq;
using Example;
using Fennelia.AtmosphereNS;
using Fennelia.Selection;
using Fennelia.Utilities;
using SongsOfConquest.Client;
using SongsOfConquest.Common.Artifacts;
using Tools;
using Tools.Emission;
using UnityEngine;
using Xunit;
using static Example.Kit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// These tests share engine state such as EngineHost and Atmosphere, which is why test
    /// parallelization is disabled for the whole assembly.
    /// </summary>
    public class ArtifactPlaygroundTests
    {
        /// <summary>
        /// Only copies count, since Instantiate appends "(Clone)" to a copy's name; the scene's
        /// templates are left out, while inactive copies still count.
        /// </summary>
        private static string[] Shown(Runner runner) =>
            runner.Find("Artifact Playground").GetComponentsInChildren<Transform>(true).Select(x => x.name).Where(x => x.EndsWith("(Clone)")).ToArray();

        [Fact]
        public void FiltersLaysOutAndAnswersEveryShortcut()
        {
            var runner = new Runner("artifact-playground");
            Assert.Equal(6, Shown(runner).Length);
            Assert.Equal(2, runner.Find("Glow").GetComponent<EmissionController>().Intensity);

            // Category option 1 keeps artifacts 0, 2 and 4. The filters stack, so the slot and
            // tier picks below narrow that set to artifact 2.
            runner.Step("pick:Category Dropdown=1");
            Assert.Equal(new[] { "Artifact 0(Clone)", "Artifact 2(Clone)", "Artifact 4(Clone)" }, Shown(runner));
            runner.Step("pick:Slot Dropdown=2");
            runner.Step("pick:Tier Dropdown=1");
            Assert.Equal(new[] { "Artifact 2(Clone)" }, Shown(runner));
            Assert.Equal(new Vector3(1, 0, 0).ToString(), GameObject.Find("Artifact 2(Clone)").transform.localPosition.ToString());

            // The T key on its own leaves the time at 0; the first help button moves it to 1.
            runner.Step("key:T");
            Assert.Equal(0, Atmosphere.time);
            runner.Step("click:Help");
            runner.Step("click:Help Button(Clone)#0");
            Assert.Equal(1, Atmosphere.time);
            Assert.True(runner.Find("Help Window").activeSelf);

            // The material is fetched once: B swaps its texture in place, and two presses bring
            // the day backdrop back.
            var background = runner.Find("Background").GetComponent<MeshRenderer>().material;
            runner.Step("key:B");
            Assert.Equal("Night Backdrop", background.mainTexture.name);
            runner.Step("key:B");
            Assert.Equal("Day Backdrop", background.mainTexture.name);

            runner.Step("key:J");
            runner.Step("click:Help Button(Clone)#5");
            // Each line gives the tier's power range, then the picked artifact with its power in
            // brackets. For example, artifact 4 has power 25, inside 21-30.
            Assert.Equal(new[] { "Random artifact of tier T1 (1-10): 0 (5)", "Random artifact of tier T3 (21-30): 4 (25)" }, EngineHost.Logs.ToArray());
        }

        [Fact]
        public void DistributorRowsBreaksMaxWidthPaddingAndSkippedRenderers()
        {
            EngineHost.Reset();
            // Children are laid out along x, one spacing of 1 apart. Rows wrap at width 6 and step
            // 5 along z.
            var root = Add<HorizontalObjectDistributor>(Node("Root"), "_spacing", new Unity.Mathematics.float2(1, 5), "_maxWidth", 6f);
            Node("break", root.gameObject);
            Body(Node("A", root.gameObject), 2);
            Node("BREAK", root.gameObject);
            // The 9-wide children under B are each marked out by name, component or layer, and
            // left out of its size. B therefore measures 2 wide, not 9.
            var skipped = Node("B", root.gameObject);
            Body(skipped, 2);
            Body(Node("Emission Part", skipped), 9);
            Body(Node("Big FX", skipped), 9);
            Add<SelectableIgnoreBehavior>(Body(Node("Selectable", skipped), 9).gameObject);
            Add<ParticleSystem>(Body(Node("Particles", skipped), 9).gameObject);
            Add<EmissionController>(Body(Node("Glow", skipped), 9).gameObject);
            Body(Node("Other Layer", skipped), 9).gameObject.layer = 3;
            Add<ObjectDistributorLayout>(Body(Node("C", root.gameObject), 2).gameObject, "_padding", 1f);
            Body(Node("D", root.gameObject), 2);
            Body(Node("E", root.gameObject), 2);

            root.Distribute();

            // The leading break starts no row but, like an empty child, takes one spacing; a row
            // wraps after the child that reaches the max width.
            var names = new[] { "A", "B", "C", "D", "E" };
            // Row one: the break takes 1, and A is 2 wide, so A's centre is at 1 + 1 = 2. Row two:
            // B's centre is at 1. C begins after spacing 1 and padding 1, at 4, so its centre is
            // at 5. C ends at 6, the max width, so D and E start row three, with centres at 1 and
            // 4.
            Assert.Equal(new[] { 2f, 1, 5, 1, 4 }, names.Select(x => GameObject.Find(x).transform.localPosition.x));
            // Each row sits 5 further along z, the second value of the spacing.
            Assert.Equal(new[] { 0f, 5, 5, 10, 10 }, names.Select(x => GameObject.Find(x).transform.localPosition.z));
        }

        [Fact]
        public void RandomizerPicksBySeedInsideTheTierAndCategory()
        {
            EngineHost.Reset();
            var manifest = Scenes.ArtifactManifest();
            var randomizer = new ArtifactRandomizer(manifest, new DummyGameConfig());

            foreach (var seed in Enumerable.Range(0, 40))
            {
                var pick = manifest.GetData(randomizer.GetRandom(ContentProfileType.Standard, seed, ArtifactTier.T2, ArtifactCategory.None));
                // Power 11 to 20 is the T2 range, between T1's 1-10 and T3's 21-30.
                Assert.InRange(pick.Power, 11, 20);
                // The same seed always gives the same pick.
                Assert.Equal(randomizer.GetRandom(ContentProfileType.Standard, seed, ArtifactTier.T20, ArtifactCategory.None),
                    randomizer.GetRandom(ContentProfileType.Standard, seed, ArtifactTier.T20, ArtifactCategory.None));
                // Major at T1 gives artifact type 1 for every seed tried.
                Assert.Equal((ArtifactTypes)1, randomizer.GetRandom(ContentProfileType.Standard, seed, ArtifactTier.T1, ArtifactCategory.Major));
            }

            var picks = Enumerable.Range(0, 40).Select(x => randomizer.GetRandom(ContentProfileType.Standard, x, ArtifactTier.T20, ArtifactCategory.None)).Distinct();
            // Forty seeds at T20 with no category bring up six different artifacts.
            Assert.Equal(6, picks.Count());
        }

        [Fact]
        public void DummyGameConfigKeepsNothing()
        {
            var config = new DummyGameConfig();
            config.SetValue("a", 5);

            // The dummy keeps nothing. Reads return the caller's default, and TryGetValue returns
            // false while still setting the default.
            Assert.Equal(7, config.GetValue("a", 7));
            Assert.False(config.TryGetValue("a", out int value, 3));
            Assert.Equal(3, value);
            Assert.False(config.HasValue("a"));
        }

        [Fact]
        public void EmissionInstallerInjectsControllersUnderIt()
        {
            EngineHost.Reset();
            var root = Node("Root");
            var installer = Add<EmissionDebugInstaller>(root, "_manifest", Scenes.EmissionManifest());
            // Hidden is inactive but sits under the installer, so it still gets the manifest.
            // Outside is not under it and gets none.
            var hidden = Add<EmissionController>(Node("Hidden", root, false));
            var outside = Add<EmissionController>(Node("Outside"));

            installer.InjectAll();
            // A second call leaves the result the asserts check unchanged.
            installer.InjectAll();

            Assert.NotNull(Get(hidden, "_manifest"));
            Assert.Null(Get(outside, "_manifest"));
        }

        [Fact]
        public void DebugCameraPannerLogsItsNoticeAtStart()
        {
            // Loading the scene is enough, because the panner logs its notice when it starts.
            new Runner("team-color-playground");

            Assert.Contains("Debug Camera Controller needs fixing to work with the new input system", EngineHost.Logs);
        }
    }
}
