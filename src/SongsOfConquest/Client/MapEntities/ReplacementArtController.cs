using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.Client.MapEntities
{
    /// <summary>
    /// Shows the project's replacement art for a claim or building state on its renderer.
    /// </summary>
    public class ReplacementArtController : MonoBehaviour
    {
        [Inject]
        private ReplacementArtProjectInstaller _project;

        [SerializeField]
        private MeshRenderer _renderer;

        public void SetState(MapEntityClaimState state)
        {
            _renderer.material.mainTexture = _project.GetArt(state);
        }

        public void SetState(BuildingState state)
        {
            _renderer.material.mainTexture = _project.GetArt(state);
        }
    }
}
