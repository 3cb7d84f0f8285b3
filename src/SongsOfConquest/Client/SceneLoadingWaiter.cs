namespace SongsOfConquest.Client
{
    /// <summary>
    /// Waits for the scene to load; a scene built in code is loaded at once.
    /// </summary>
    public class SceneLoadingWaiter
    {
    }
}
