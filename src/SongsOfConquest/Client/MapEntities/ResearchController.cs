using UnityEngine;

namespace SongsOfConquest.Client.MapEntities
{
    /// <summary>
    /// Shows or hides a building's research markers.
    /// </summary>
    public class ResearchController : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] _markers = new GameObject[0];

        public void SetAll(bool researched)
        {
            foreach (var marker in _markers)
            {
                marker.SetActive(researched);
            }
        }
    }
}
