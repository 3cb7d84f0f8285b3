using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.Client.MapEntities
{
    /// <summary>
    /// Shows the project's replacement art for a claim or building state on its renderer; one that
    /// was not injected with a project keeps the art it has.
    /// </summary>
    public class ReplacementArtController : MonoBehaviour
    {
        [Inject]
        private ReplacementArtProjectInstaller _project;

        [SerializeField]
        private MeshRenderer _renderer;

        public void SetState(MapEntityClaimState state)
        {
            Show(_project?.GetArt(state));
        }

        public void SetState(BuildingState state)
        {
            Show(_project?.GetArt(state));
        }

        private void Show(Texture2D art)
        {
            if (art != null)
            {
                _renderer.material.mainTexture = art;
            }
        }
    }
}
