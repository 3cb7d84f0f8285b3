/*
 * Builds a private Zenject container on first use, installs the serialized manifest into it, and
 * injects every EmissionController under this object, including inactive ones. Start runs the
 * injection once, and InjectAll may be called again later.
 */
using SongsOfConquest.Client;
using UnityEngine;
using Zenject;

namespace Tools.Emission
{
    public class EmissionDebugInstaller : MonoBehaviour
    {
        [SerializeField] private EmissionManifest _manifest;
        private DiContainer _container;

        /// <summary>
        /// Created lazily so the manifest installs only once, however many times InjectAll runs;
        /// later calls reuse the same container.
        /// </summary>
        private DiContainer GetContainer()
        {
            if (_container == null)
            {
                _container = new DiContainer();
                _manifest.Install(_container);
            }

            return _container;
        }

        private void Start()
        {
            InjectAll();
        }

        public void InjectAll()
        {
            var container = GetContainer();
            var controllers = gameObject.GetComponentsInChildren<EmissionController>(true);
            foreach (var controller in controllers)
            {
                container.Inject(controller);
            }
        }
    }
}
