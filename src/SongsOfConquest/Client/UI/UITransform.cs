using UnityEngine;

namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// Base of the UI components: the transform they sit on and its children.
    /// </summary>
    public class UITransform : MonoBehaviour
    {
        public Transform MonoTransform => transform;

        /// <summary>
        /// Destroys every child, at once or, as Destroy does, at the end of the frame.
        /// </summary>
        public void DestroyAllChildren(bool immediate = false)
        {
            foreach (Transform child in transform)
            {
                if (immediate)
                {
                    DestroyImmediate(child.gameObject);
                }
                else
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
