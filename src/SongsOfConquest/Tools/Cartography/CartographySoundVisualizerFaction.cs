/*
 * Shows one theme's statistics as nine labelled bars cloned from a template. Setup creates the
 * bars in a fixed order, and Refresh feeds bars 0 to 4 from type percentages and bars 5 to 8 from
 * decoration percentages for the stored faction index. Refresh indexes the bar list directly, so
 * it needs Setup to have run first; a second Setup appends nine more bars while Refresh still
 * updates only the first nine.
 */
namespace SongsOfConquest.Tools.Cartography
{
    using System.Collections.Generic;
    using Fennelia.Cartography;
    using UnityEngine;

    public class CartographySoundVisualizerFaction : MonoBehaviour
    {
        [SerializeField]
        private CartographySoundVisualizerBar _barPrefab;
        [SerializeField]
        private SongsOfConquest.Client.UI.UITextMesh _header;

        private List<CartographySoundVisualizerBar> _bars = new List<CartographySoundVisualizerBar>();

        /// <summary>
        /// The theme index given by CartographySoundVisualizer, passed as the first argument to
        /// every statistics query.
        /// </summary>
        private int _faction;

        public void Setup(int faction, string name)
        {
            _faction = faction;

            _header.Text = name;

            // The order of these labels must match the bar indices used in Refresh, because each
            // label is paired with a statistic only by position.
            _bars.Add(CreateBar("water"));
            _bars.Add(CreateBar("arid"));
            _bars.Add(CreateBar("dry"));
            _bars.Add(CreateBar("temperate"));
            _bars.Add(CreateBar("wet"));
            _bars.Add(CreateBar("arid tree"));
            _bars.Add(CreateBar("temp. tree"));
            _bars.Add(CreateBar("mountain"));
            _bars.Add(CreateBar("lights"));

            // Hidden after its clones are made so the template itself never shows as a bar.
            _barPrefab.gameObject.SetActive(false);
        }

        private CartographySoundVisualizerBar CreateBar(string name)
        {
            var go = Instantiate(_barPrefab.gameObject, Vector3.zero, Quaternion.identity,
                _barPrefab.transform.parent);

            go.SetActive(true);

            var bar = go.GetComponent<CartographySoundVisualizerBar>();
            bar.Setup(name);

            return bar;
        }

        public void Refresh(ChunkStatistics statistics)
        {
            // The first five bars show type percentages and the last four show decoration
            // percentages, all for this panel's faction index.
            _bars[0].Refresh(statistics.GetTypePercent(_faction, (int)CartographyTypes.Deep));
            _bars[1].Refresh(statistics.GetTypePercent(_faction, (int)CartographyTypes.Desert));
            _bars[2].Refresh(statistics.GetTypePercent(_faction, (int)CartographyTypes.Dry));
            _bars[3].Refresh(statistics.GetTypePercent(_faction, (int)CartographyTypes.Grass));
            _bars[4].Refresh(statistics.GetTypePercent(_faction, (int)CartographyTypes.Lush));
            _bars[5].Refresh(statistics.GetDecorationPercent(_faction, (int)CartographyDecorations.TreeDes));
            _bars[6].Refresh(statistics.GetDecorationPercent(_faction, (int)CartographyDecorations.TreeSpc));
            _bars[7].Refresh(statistics.GetDecorationPercent(_faction, (int)CartographyDecorations.Rock));
            _bars[8].Refresh(statistics.GetDecorationPercent(_faction, (int)CartographyDecorations.Light));
        }
    }
}
