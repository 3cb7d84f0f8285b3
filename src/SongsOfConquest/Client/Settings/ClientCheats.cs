using Fennelia.Utilities;

namespace SongsOfConquest.Client.Settings
{
    /// <summary>
    /// The client's cheat settings, kept in the local settings.
    /// </summary>
    public class ClientCheats
    {
        public ClientCheats(ILocalSettings localSettings)
        {
        }
    }
}
