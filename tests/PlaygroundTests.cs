/*
 * Drives the faction and team-color playground examples with scripted key presses and checks the
 * scene they build. Runner builds a scene from its name, Find looks objects up by name, and Step
 * applies one input. Steps run in order, so each assertion sees the state left by every earlier
 * step. The helpers collect components or children under a named object, inactive ones included,
 * because hidden parts such as level children must be checked too.
 */
using System.Linq;
using Example;
using Fennelia.AtmosphereNS;
using SongsOfConquest.Client.MapEntities;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlaygroundTests
    {
        /// <summary>
        /// Passing true also collects components on inactive objects, so controllers in hidden
        /// factions or levels are counted.
        /// </summary>
        private static T[] All<T>(Runner runner, string root) => runner.Find(root).GetComponentsInChildren<T>(true);

        /// <summary>
        /// First takes the earliest match in hierarchy order and throws if no object has that name.
        /// </summary>
        private static GameObject Child(Component component, string name) =>
            component.GetComponentsInChildren<Transform>(true).First(x => x.name == name).gameObject;

        [Fact]
        public void FactionPlaygroundShowsOneFactionAndDrivesItsControllers()
        {
            var runner = new Runner("faction-playground");
            // Only direct children of the faction root are compared, and each break entry
            // separates one row of entries from the next.
            var shown = runner.Find("Faction 1").GetComponentsInChildren<Transform>(true).Where(x => x.parent?.name == "Faction 1").Select(x => x.name);
            Assert.Equal(new[] { "Unit 1.1 Upgraded(Clone)", "Unit 1.1 None(Clone)", "Unit 1.0 SuperUpgraded(Clone)", "Unit 1.0 Upgraded(Clone)", "Unit 1.0 None(Clone)", "break", "Commander 1(Clone)", "break" }, shown);
            // The units sit at x 1, 4, 7 and 10, then the fifth goes back to 1. Each break sits at
            // 0 and the commander at 1.
            Assert.Equal(new[] { 1f, 4, 7, 10, 1, 0, 1, 0 }, runner.Find("Faction 1").GetComponentsInChildren<Transform>(true).Where(x => x.parent?.name == "Faction 1").Select(x => x.localPosition.x));

            // All seven keys run before any check, so the assertions below cover their combined
            // effect rather than any single key.
            foreach (var step in new[] { "key:C", "key:Keypad3", "key:O", "key:P", "key:R", "key:Keypad6", "key:Keypad7" })
            {
                runner.Step(step);
            }

            Assert.All(All<TeamColorController>(runner, "Faction 1"), x => Assert.Equal(1, x.Color));
            Assert.All(All<LevelController>(runner, "Faction 1"), x => Assert.True(Child(x, "Level 3").activeSelf));
            Assert.All(All<ReplacementArtController>(runner, "Faction 1"), x => Assert.Equal("Ruined Art", x.GetComponent<MeshRenderer>().material.mainTexture.name));
            Assert.All(All<ResearchController>(runner, "Faction 1"), x => Assert.True(Child(x, "Research").activeSelf));
            Assert.Equal((0f, 1f), (Atmosphere.time, Atmosphere.wind));

            // F switches the shown faction. Faction 2 becomes active, Faction 1 goes inactive and
            // the backdrop texture changes with it.
            runner.Step("key:F");
            Assert.True(runner.Find("Faction 2").activeSelf);
            Assert.False(runner.Find("Faction 1").activeSelf);
            Assert.Equal("Faction 2 Backdrop", runner.Find("Background").GetComponent<MeshRenderer>().material.mainTexture.name);
            // Six level controllers must exist under the newly shown faction.
            Assert.Equal(6, All<LevelController>(runner, "Faction 2").Length);
        }

        [Fact]
        public void TeamColourRunsFromZeroToSixteenThenMinusOne()
        {
            var runner = new Runner("faction-playground");
            // After seventeen C presses from a fresh scene, every team colour controller under
            // Faction 1 must read -1.
            for (var i = 0; i < 17; i++)
            {
                runner.Step("key:C");
            }

            Assert.All(All<TeamColorController>(runner, "Faction 1"), x => Assert.Equal(-1, x.Color));
        }

        [Fact]
        public void TeamColorPlaygroundShowsSixteenColoursOfEachKind()
        {
            var runner = new Runner("team-color-playground");
            foreach (var container in new[] { "Wielders", "Troops", "Buildings" })
            {
                // Each container's controllers must list colours 0 to 15 in hierarchy order, one
                // per child.
                Assert.Equal(Enumerable.Range(0, 16), All<TeamColorController>(runner, container).Select(x => x.Color));
            }

            // These three keys are checked only together. Afterwards every direct child of
            // Buildings is Building 2, every level controller is at level 2, and the third
            // backdrop is shown.
            runner.Step("key:F");
            runner.Step("key:Alpha2");
            runner.Step("key:B");
            Assert.All(runner.Find("Buildings").GetComponentsInChildren<Transform>(true).Where(x => x.parent?.name == "Buildings"), x => Assert.Equal("Building 2(Clone)", x.name));
            Assert.All(All<LevelController>(runner, "Team Color Playground"), x => Assert.Equal(2, x.Level));
            Assert.Equal("Third Backdrop", runner.Find("Background").GetComponent<MeshRenderer>().material.mainTexture.name);
        }
    }
}
