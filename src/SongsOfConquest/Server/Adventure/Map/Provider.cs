namespace SongsOfConquest.Server.Adventure.Map
{
    /// <summary>
    /// The server's map provider.
    /// </summary>
    public class Provider
    {
        public enum LevelType
        {
            Endless,
        }
    }
}
