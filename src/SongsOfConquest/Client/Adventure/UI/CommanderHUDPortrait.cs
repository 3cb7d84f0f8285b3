using UnityEngine;
using UnityEngine.UI;

namespace SongsOfConquest.Client.Adventure.UI
{
    /// <summary>
    /// Places a commander portrait: the pivot offset is in the sprite's pixels from its centre.
    /// </summary>
    public static class CommanderHUDPortrait
    {
        public static void SetupPortraitPivot(Image image, Vector2 offset)
        {
            image.SetNativeSize();
            var size = image.rectTransform.sizeDelta;
            image.rectTransform.pivot = new Vector2(0.5f + offset.x / size.x, 0.5f + offset.y / size.y);
        }
    }
}
