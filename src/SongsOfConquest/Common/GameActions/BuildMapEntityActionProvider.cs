using System;
using SongsOfConquest.Common.Entities;
using UnityEngine;

namespace SongsOfConquest.Common.GameActions
{
    /// <summary>
    /// The map entities each faction can build on a build site.
    /// </summary>
    public class BuildMapEntityActionProvider : ScriptableObject
    {
        [Serializable]
        public class FactionEntities
        {
            public int FactionId;
            public AvailableMapEntity[] AvailableMapEntities = new AvailableMapEntity[0];
        }

        [Serializable]
        public class AvailableMapEntity
        {
            public MapEntityBlueprint MapEntityBlueprint;
        }

        [SerializeField]
        private FactionEntities[] _all = new FactionEntities[0];

        public FactionEntities[] All => _all;
    }

    /// <summary>
    /// Building a map entity on a build site.
    /// </summary>
    public class BuildOnBuildSiteAction
    {
        /// <summary>
        /// The scale of the building's portrait in the build-site action.
        /// </summary>
        public const float PortraitScale = 0.5f;
    }
}
