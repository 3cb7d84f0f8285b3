namespace SongsOfConquest.Common
{
    /// <summary>
    /// Loads data assets by path.
    /// </summary>
    public interface IDataLoader
    {
        T Load<T>(string path) where T : UnityEngine.Object;
    }
}
