using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.Client.MapEntities
{
    /// <summary>
    /// The project's replacement art: a texture per claim state and per building state, indexed
    /// by the state; it binds itself for the ReplacementArtControllers.
    /// </summary>
    public class ReplacementArtProjectInstaller : ScriptableObject
    {
        [SerializeField]
        private Texture2D[] _claimStateArt = new Texture2D[0];
        [SerializeField]
        private Texture2D[] _buildingStateArt = new Texture2D[0];

        public void InstallBindings(DiContainer container)
        {
            container.BindInstance(this);
        }

        public Texture2D GetArt(MapEntityClaimState state) => _claimStateArt[(int)state];

        public Texture2D GetArt(BuildingState state) => _buildingStateArt[(int)state];
    }
}
