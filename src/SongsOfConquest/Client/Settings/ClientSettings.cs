/*
 * Exposes the debug settings and re-raises their OnChanged as OnSettingsChanged; the local
 * settings and cheats passed in are not kept.
 */
using System;
using Fennelia.Utilities;

namespace SongsOfConquest.Client.Settings
{
    /// <summary>
    /// The client's settings, kept in the local settings.
    /// </summary>
    public class ClientSettings : IClientSettings
    {
        public ClientSettings(ILocalSettings localSettings, ClientCheats cheats, ClientDebugSettings debug)
        {
            Debug = debug;
            // The lambda reads OnSettingsChanged at each raise, so handlers added after
            // construction still hear debug changes.
            debug.OnChanged += () => OnSettingsChanged?.Invoke();
        }

        public ClientDebugSettings Debug { get; }

        public event Action OnSettingsChanged;
    }
}
