// Stand-in for the maker's game configuration interface. Not the library.
using System;

namespace Fennelia.GameConfig
{
    /// <summary>
    /// Configuration values by path, with mods, temporary overrides and VIP entries.
    /// </summary>
    public interface IGameConfig
    {
        Action OnChanged { get; set; }

        void Initialize(string environmentName, string environmentId);
        string GetCurrentEnvironmentName();
        string ToJsonString();
        void ApplyMod(string name, string json);
        void ClearMods();
        void ApplyTemporary(string json);
        void ClearTemporary();
        T GetValue<T>(string path, T defaultValue);
        bool TryGetValue<T>(string path, out T result, T defaultValue);
        T TryGetValue<T>(string path, T defaultValue);
        bool HasValue(string path);
        void SetValue(string path, object value);
        bool TryGetVip(string identifier, out GameConfigVIP vip);
    }

    public struct GameConfigVIP
    {
    }
}
