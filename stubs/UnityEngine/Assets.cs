// Stand-in for the engine's renderers, materials, textures, sprites, ScriptableObject and
// Resources. Nothing is drawn. Not the engine.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Something drawn; its bounds are its local bounds moved to the transform's position.
    /// </summary>
    public class Renderer : Component
    {
        [field: SerializeField]
        public Bounds localBounds { get; set; }

        [field: SerializeField]
        public Material material { get; set; }

        public Bounds bounds => new Bounds(localBounds.center + transform.position, localBounds.size);
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>
    /// An empty component: the engine's particle system, which draws nothing here.
    /// </summary>
    public class ParticleSystem : Component
    {
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Texture2DArray : Texture
    {
        public Texture2DArray(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; }
    }

    /// <summary>
    /// A picture cut from a texture; here the whole texture.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(Texture2D texture)
        {
            this.texture = texture;
            name = texture.name;
        }

        public Texture2D texture { get; }
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            instance.name = typeof(T).Name;
            return instance;
        }
    }

    /// <summary>
    /// Assets by path, as the host put them there.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            EngineHost.resources.TryGetValue(path, out var asset) ? asset as T : null;
    }
}
