using System;

namespace SongsOfConquest.Client.Settings
{
    /// <summary>
    /// The client's settings; OnSettingsChanged is raised when one of them changes.
    /// </summary>
    public interface IClientSettings
    {
        ClientDebugSettings Debug { get; }

        event Action OnSettingsChanged;
    }
}
