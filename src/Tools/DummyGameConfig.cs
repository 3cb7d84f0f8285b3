/*
 * An IGameConfig that holds no data. Every lookup returns the supplied default and reports that no
 * value exists, while mods, temporary JSON and SetValue are discarded. The environment name is
 * always "Dummy", the JSON export is an empty string, and OnChanged is never raised here.
 */
namespace Tools
{
    using System;
    using Fennelia.GameConfig;

    public class DummyGameConfig : IGameConfig
    {
        public void Initialize(string environmentName, string environmentId) { }
        public string GetCurrentEnvironmentName() => "Dummy";

        public Action OnChanged { get; set; }

        public string ToJsonString() => string.Empty;

        public void ApplyMod(string name, string json) { }

        public void ClearMods() { }

        public void ApplyTemporary(string json) { }

        public void ClearTemporary() { }

        public T GetValue<T>(string path, T defaultValue) => defaultValue;

        /// <summary>
        /// Returns false so that callers treat the default as a miss, but result is still set to
        /// the default.
        /// </summary>
        public bool TryGetValue<T>(string path, out T result, T defaultValue)
        {
            result = defaultValue;
            return false;
        }

        /// <summary>
        /// Behaves the same as GetValue; no lookup takes place.
        /// </summary>
        public T TryGetValue<T>(string path, T defaultValue) => defaultValue;

        public bool HasValue(string path) => false;

        public void SetValue(string path, object value) { }

        public bool TryGetVip(string identifier, out GameConfigVIP vip)
        {
            // Gives the default GameConfigVIP alongside false for any identifier.
            vip = default(GameConfigVIP);
            return false;
        }
    }
}
