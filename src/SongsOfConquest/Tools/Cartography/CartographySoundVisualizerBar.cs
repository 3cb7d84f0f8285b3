/*
 * A labelled bar whose image height is scaled by a fraction.
 */
namespace SongsOfConquest.Tools.Cartography
{
    using SongsOfConquest.Client;
    using SongsOfConquest.Client.UI;
    using UnityEngine;

    public class CartographySoundVisualizerBar : MonoBehaviour
    {
        [SerializeField]
        private UITextMesh _label;
        [SerializeField]
        private UnityEngine.UI.Image _image;

        public void Setup(string name)
        {
            _label.Text = name;
        }

        public void Refresh(float percent)
        {
            // The value is used directly as the vertical scale: 0.5 gives half height, 0 collapses
            // the bar, and values above 1 stretch it past full height.
            _image.transform.localScale = new Vector3(1.0f, percent, 1.0f);
        }
    }
}
