using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
    /// <summary>
    /// A building or other map entity: its name key and a portrait and pivot per level, from 1.
    /// </summary>
    public class MapEntityBlueprint : ScriptableObject
    {
        [SerializeField]
        private string _nameKey;
        [SerializeField]
        private Sprite[] _portraits = new Sprite[0];
        [SerializeField]
        private Vector2[] _portraitPivots = new Vector2[0];
        [SerializeField]
        private float _largePortraitScale = 1;

        public string NameKey => _nameKey;
        public Sprite Portrait => GetPortrait(1);
        public float LargePortraitScale => _largePortraitScale;

        public Sprite GetPortrait(int level) => _portraits[level - 1];

        public bool HasPortrait(int level) => level >= 1 && level <= _portraits.Length;

        public Vector2 GetPortraitPivot(int level) => _portraitPivots[level - 1];
    }
}
