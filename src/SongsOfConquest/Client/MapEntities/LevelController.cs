using System;
using UnityEngine;

namespace SongsOfConquest.Client.MapEntities
{
    /// <summary>
    /// Shows the art of a building's level, from 1; past its last level it shows the last.
    /// </summary>
    public class LevelController : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] _levels = new GameObject[0];

        public int Level { get; private set; }

        public void HandleLevelSet(int previousLevel, int level)
        {
            Level = level;
            var shown = Math.Min(level, _levels.Length) - 1;
            for (var i = 0; i < _levels.Length; i++)
            {
                _levels[i].SetActive(i == shown);
            }
        }
    }
}
