using UnityEngine;
using Zenject;

namespace SongsOfConquest.Client
{
    /// <summary>
    /// The emission settings; installing binds them for the EmissionControllers.
    /// </summary>
    public class EmissionManifest : ScriptableObject
    {
        [SerializeField]
        private float _intensity = 1;

        public float Intensity => _intensity;

        public void Install(DiContainer container)
        {
            container.BindInstance(this);
        }
    }
}
