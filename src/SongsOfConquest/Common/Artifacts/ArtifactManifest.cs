/*
 * Declares the artifact enums, the serialized records and the manifest asset that holds them.
 * ArtifactRandomizer filters GetAll by category and by the power range from GetTierRange. GetData
 * and GetAudioVisual find an entry by matching a type against Id or Type.
 */
using System;
using System.Linq;
using UnityEngine;

namespace SongsOfConquest.Common.Artifacts
{
    public enum ArtifactTier
    {
        T1,
        T2,
        T3,
        T20,
    }

    public enum ArtifactCategory
    {
        /// <summary>
        /// ArtifactRandomizer treats None as matching every category.
        /// </summary>
        None,
        Minor,
        Major,
    }

    public enum ArtifactSlot
    {
        None,
        Head,
        Hand,
    }

    /// <summary>
    /// An artifact's type is its Id.
    /// </summary>
    public enum ArtifactTypes
    {
    }

    [Serializable]
    public class ArtifactData
    {
        public int Id;
        public ArtifactCategory Category;
        public ArtifactSlot Slot;
        public int Power;
    }

    [Serializable]
    public class ArtifactAudioVisual
    {
        public ArtifactTypes Type;
        public GameObject ArtifactPrefab;
    }

    /// <summary>
    /// The powers of a tier, both ends included.
    /// </summary>
    [Serializable]
    public class ArtifactTierRange
    {
        public ArtifactTier tier;
        public int min;
        public int max;
    }

    /// <summary>
    /// Every artifact's data and prefab, and the power range of each tier.
    /// </summary>
    public class ArtifactManifest : ScriptableObject
    {
        [SerializeField]
        private ArtifactData[] _artifacts = new ArtifactData[0];
        [SerializeField]
        private ArtifactAudioVisual[] _audioVisuals = new ArtifactAudioVisual[0];
        [SerializeField]
        private ArtifactTierRange[] _tierRanges = new ArtifactTierRange[0];

        /// <summary>
        /// Hands out the serialized array itself, not a copy, so a caller that changes it changes
        /// the manifest.
        /// </summary>
        public ArtifactData[] GetAll() => _artifacts;

        /// <summary>
        /// First throws InvalidOperationException when no range has the tier; if two ranges share a
        /// tier, the earlier one wins.
        /// </summary>
        public ArtifactTierRange GetTierRange(ArtifactTier tier) => _tierRanges.First(x => x.tier == tier);

        public ArtifactAudioVisual GetAudioVisual(ArtifactTypes type) => _audioVisuals.First(x => x.Type == type);

        /// <summary>
        /// The type is cast to int and matched against Id; a type with no matching data throws, as
        /// above.
        /// </summary>
        public ArtifactData GetData(ArtifactTypes type) => _artifacts.First(x => x.Id == (int)type);
    }
}
