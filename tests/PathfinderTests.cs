/*
 * Runs the pathfinder-labels example and checks the labels it leaves among the engine's root
 * objects. There must be exactly two node labels and one path node label. The first node label is
 * active, with world x 3, and shows three cost figures. The second is inactive but still holds its
 * text.
 */
using System.Linq;
using SongsOfConquest.Client.UI;
using Tools.Pathfinding;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PathfinderTests
    {
        [Fact]
        public void LabelsShowCostsHideOnDespawnAndAreReused()
        {
            new Example.Runner("pathfinder-labels");
            var labels = EngineHost.Roots.Select(x => x.GetComponent<VisualPathfinderNode>()).Where(x => x != null).ToArray();
            // Passing true includes text meshes on inactive children, so a hidden label's figures
            // can still be read and joined with spaces.
            string Texts(Component label) => string.Join(" ", label.GetComponentsInChildren<UITextMesh>(true).Select(x => x.Text));

            Assert.Equal(2, labels.Length);
            Assert.Equal(("4.0 1.0 5.0", true, 3f, "(30, 20)"), (Texts(labels[0]), labels[0].gameObject.activeSelf, labels[0].worldPosition.x, ((RectTransform)labels[0].transform).anchoredPosition.ToString()));
            Assert.Equal(("3.0 0.0 3.0", false), (Texts(labels[1]), labels[1].gameObject.activeSelf));
            Assert.Equal("1.5", Texts(Object.FindObjectsOfType<VisualPathfinderPathNode>().Single()));
        }
    }
}
