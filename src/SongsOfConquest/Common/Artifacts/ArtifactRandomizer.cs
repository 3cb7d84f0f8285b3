using System;
using System.Linq;
using Fennelia.GameConfig;
using Fennelia.Utilities;

namespace SongsOfConquest.Common.Artifacts
{
    /// <summary>
    /// Picks an artifact of a tier and category from a seed; the same seed gives the same pick.
    /// </summary>
    public class ArtifactRandomizer
    {
        private readonly ArtifactManifest _manifest;

        public ArtifactRandomizer(ArtifactManifest manifest, IGameConfig gameConfig)
        {
            _manifest = manifest;
        }

        /// <summary>
        /// Among the artifacts whose power is inside the tier's range and whose category matches;
        /// None matches any category.
        /// </summary>
        public ArtifactTypes GetRandom(ContentProfileType profile, int seed, ArtifactTier tier, ArtifactCategory category)
        {
            var range = _manifest.GetTierRange(tier);
            var candidates = _manifest.GetAll()
                .Where(x => category == ArtifactCategory.None || x.Category == category)
                .Where(x => x.Power >= range.min && x.Power <= range.max)
                .ToArray();
            return (ArtifactTypes)candidates[new Random(seed).Next(candidates.Length)].Id;
        }
    }
}
