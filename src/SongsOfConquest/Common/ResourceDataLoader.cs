using UnityEngine;

namespace SongsOfConquest.Common
{
    /// <summary>
    /// Loads data assets from Resources.
    /// </summary>
    public class ResourceDataLoader : IDataLoader
    {
        public T Load<T>(string path) where T : Object => Resources.Load<T>(path);
    }
}
