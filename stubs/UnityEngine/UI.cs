// Stand-in for UnityEngine.UI: images, buttons, toggles and the layout groups' properties.
// Nothing is drawn or laid out. Not the engine.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a sprite; its native size is the sprite's texture size.
    /// </summary>
    public class Image : MonoBehaviour
    {
        [field: SerializeField]
        public Sprite sprite { get; set; }

        public RectTransform rectTransform => (RectTransform)transform;

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
            }
        }
    }

    public class RawImage : MonoBehaviour
    {
        [field: SerializeField]
        public Texture texture { get; set; }
    }

    public class Button : MonoBehaviour
    {
        [field: SerializeField]
        public UnityEvent onClick { get; private set; } = new UnityEvent();
    }

    /// <summary>
    /// A checkbox; setting isOn to a new value raises onValueChanged.
    /// </summary>
    public class Toggle : MonoBehaviour
    {
        [SerializeField]
        private bool _isOn;

        [field: SerializeField]
        public UnityEvent<bool> onValueChanged { get; private set; } = new UnityEvent<bool>();

        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn != value)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : MonoBehaviour
    {
        public float spacing { get; set; }
        public bool childControlWidth { get; set; }
        public bool childControlHeight { get; set; }
        public bool childScaleWidth { get; set; }
        public bool childScaleHeight { get; set; }
        public bool childForceExpandWidth { get; set; }
        public bool childForceExpandHeight { get; set; }
        public TextAnchor childAlignment { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
