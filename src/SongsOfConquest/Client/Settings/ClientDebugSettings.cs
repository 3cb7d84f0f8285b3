/*
 * Each property reads and writes a bool in the local settings under its own property name,
 * defaulting to false. Writes go through Set, which stores the value and then raises OnChanged.
 */
using System;
using Fennelia.Utilities;

namespace SongsOfConquest.Client.Settings
{
    /// <summary>
    /// Debug switches kept in the local settings; changing one raises OnChanged.
    /// </summary>
    public class ClientDebugSettings
    {
        private readonly ILocalSettings _localSettings;

        public ClientDebugSettings(ILocalSettings localSettings)
        {
            _localSettings = localSettings;
        }

        public event Action OnChanged;

        public bool ShowCartographyPropertyEffectCameraVisualizer
        {
            // The key is the property's name, so renaming the property changes the key, and values
            // stored under the old name are no longer read.
            get => _localSettings.GetBool(nameof(ShowCartographyPropertyEffectCameraVisualizer), false);
            set => Set(nameof(ShowCartographyPropertyEffectCameraVisualizer), value);
        }

        public bool ShowCartographyAudioVisualizer
        {
            get => _localSettings.GetBool(nameof(ShowCartographyAudioVisualizer), false);
            set => Set(nameof(ShowCartographyAudioVisualizer), value);
        }

        private void Set(string key, bool value)
        {
            _localSettings.SetBool(key, value);
            // Raised on every write, even when the value is unchanged; ClientSettings passes it on
            // as OnSettingsChanged.
            OnChanged?.Invoke();
        }
    }
}
