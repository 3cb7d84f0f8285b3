/*
 * Holds a label's text in a serialized field; Text reads and writes only that field.
 */
using UnityEngine;

namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// A text label.
    /// </summary>
    public class UITextMesh : UITransform
    {
        [SerializeField]
        private string _text;

        public string Text
        {
            get => _text;
            set => _text = value;
        }
    }
}
