using UnityEngine;

namespace SongsOfConquest.Client.MapEntities
{
    /// <summary>
    /// The team colour index of a map entity.
    /// </summary>
    public class TeamColorController : MonoBehaviour
    {
        [SerializeField]
        private int _color;

        public int Color
        {
            get => _color;
            set => _color = value;
        }
    }
}
