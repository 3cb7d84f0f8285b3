/*
 * Drives the faction-portraits and pixel-troops examples with clicks and toggles. It checks the
 * names, sprites, levels, pivots and row sizes their portrait panels show. Text and Image read a
 * component from an object found by name. Row counts a row's children and gives 0 when the row is
 * not found. Names ending in #n address one of several like-named objects. Steps run in order, so
 * each assertion depends on those before it.
 */
using System.Linq;
using Example;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class PortraitTests
    {
        private static string Text(Runner runner, string name) => runner.Find(name).GetComponent<UITextMesh>().Text;

        private static Image Image(Runner runner, string name) => runner.Find(name).GetComponent<Image>();

        /// <summary>
        /// The null-conditional lets a missing row count as empty, which the Neutral faction's
        /// build sites rely on below.
        /// </summary>
        private static int Row(Runner runner, string row) => runner.Find(row)?.transform.childCount ?? 0;

        [Fact]
        public void FactionPortraitsListAFactionAndPreviewItsBuildings()
        {
            var runner = new Runner("faction-portraits");
            Assert.Equal("Faction 1", Text(runner, "Faction Name"));
            // Faction 1 starts with two wielder buttons, seven troop buttons and three build site
            // buttons.
            Assert.Equal((2, 7, 3), (Row(runner, "Wielder Actions"), Row(runner, "Troop Actions"), Row(runner, "Build site Actions")));
            Assert.Equal(new Vector2(0.6f, 0.3f).ToString(), Image(runner, "Wielder Actions/Portrait Button(Clone)/Commander/Commander Portrait").rectTransform.pivot.ToString());

            // Level Up before any map entity is chosen must only log one error and change nothing
            // else checked here.
            runner.Step("click:Level Up");
            Assert.Equal("Error: Select a map entity first", EngineHost.Logs.Single());

            // Clicking this build site portrait selects Farm 1 at level 1. Its large portrait
            // shows at scale 3 and its town list portrait at scale 2.
            runner.Step("click:Build site Actions/Portrait Button(Clone)#1");
            Assert.Equal("Farm 1", Text(runner, "Building Name"));
            Assert.Equal(("Farm 1 Level 1", 3f), (Image(runner, "Large Portrait").sprite.name, Image(runner, "Large Portrait").transform.localScale.x));
            Assert.Equal(2f, Image(runner, "Town List Portrait").transform.localScale.x);

            // The first Level Up goes from 1 to 2 and changes the town list sprite and its pivot
            // to (0.5, 0.2). A second Level Up wraps back to 1, while Level Down from 1 stays at
            // 1.
            runner.Step("click:Level Up");
            Assert.Equal(("2", "Farm 1 Level 2", "(0.5, 0.2)"), (Text(runner, "Level"), Image(runner, "Town List Portrait").sprite.name, Image(runner, "Town List Portrait").rectTransform.pivot.ToString()));
            runner.Step("click:Level Up");
            Assert.Equal("1", Text(runner, "Level"));
            runner.Step("click:Level Down");
            Assert.Equal("1", Text(runner, "Level"));

            // Previous Faction goes from Faction 1 to Neutral, which has no build site row, then
            // wraps to Faction 4. Next Faction from there returns to Neutral, so Neutral sits
            // between Faction 4 and Faction 1.
            runner.Step("click:Previous Faction");
            Assert.Equal(("Neutral", 0), (Text(runner, "Faction Name"), Row(runner, "Build site Actions")));
            runner.Step("click:Previous Faction");
            Assert.Equal("Faction 4", Text(runner, "Faction Name"));
            // Only the first six characters are compared, so whatever follows the town name in the
            // sprite name is ignored.
            Assert.Equal("Town 4", Image(runner, "Build site Actions/Portrait Button(Clone)/Building/Building Portrait").sprite.name.Substring(0, 6));
            runner.Step("click:Next Faction");
            Assert.Equal("Neutral", Text(runner, "Faction Name"));
        }

        [Fact]
        public void PixelTroopsPushTheChosenTroopIntoEveryPortrait()
        {
            var runner = new Runner("pixel-troops");
            // No object named Loading may remain once the scene is built.
            Assert.Null(runner.Find("Loading"));
            Assert.Equal("Unit 1.0 None", Text(runner, "Name"));
            Assert.All(Object.FindObjectsOfType<TeamColorController>(), x => Assert.Equal(0, x.Color));
            // Both stack size labels must start at 10.
            Assert.Equal(new[] { "10", "10" }, new[] { 0, 1 }.Select(x => Text(runner, $"Stack Size#{x}")));
            Assert.Equal("Unit 1.0 None", Image(runner, "Portrait#1").sprite.name);

            // Troop Down moves the troop index to 2, and the Upgraded toggle switches the portrait
            // sprite to the upgraded variant of that troop.
            runner.Step("click:Troop Down");
            Assert.Equal(("2", "Unit 1.2 None"), (Text(runner, "Troop Index"), Text(runner, "Name")));
            runner.Step("toggle:Upgraded=on");
            Assert.Equal("Unit 1.2 Upgraded", Image(runner, "Portrait#0").sprite.name);

            // One Faction Down shows index 0 while the name still reads Unit 1.2 Upgraded. The
            // next press wraps to index 4 with Unit 4.0 Upgraded, keeping the upgrade. Faction Up
            // from 4 wraps back to 0.
            runner.Step("click:Faction Down");
            Assert.Equal(("0", "Unit 1.2 Upgraded"), (Text(runner, "Faction Index"), Text(runner, "Name")));
            runner.Step("click:Faction Down");
            Assert.Equal(("4", "Unit 4.0 Upgraded"), (Text(runner, "Faction Index"), Text(runner, "Name")));
            runner.Step("click:Faction Up");
            Assert.Equal("0", Text(runner, "Faction Index"));
        }
    }
}
