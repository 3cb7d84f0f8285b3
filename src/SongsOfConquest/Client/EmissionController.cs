using UnityEngine;
using Zenject;

namespace SongsOfConquest.Client
{
    /// <summary>
    /// Applies the injected emission settings to its object; nothing before it is injected.
    /// </summary>
    public class EmissionController : MonoBehaviour
    {
        [Inject]
        private EmissionManifest _manifest;

        public float Intensity { get; private set; }

        private void Update()
        {
            if (_manifest != null)
            {
                Intensity = _manifest.Intensity;
            }
        }
    }
}
