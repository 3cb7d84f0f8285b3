// Stand-in for the maker's effect camera, a renderer that draws a shader property into a texture:
// here an object named after the property, a blank texture and the camera's data. Not the library.
using System;
using UnityEngine;

namespace Fennelia.Cartography.Effects
{
    /// <summary>
    /// A camera object named after the shader property it renders, with its target texture.
    /// </summary>
    public class ShaderPropertyEffectCamera : IDisposable
    {
        [Serializable]
        public class Settings
        {
            public int resolution = 256;
        }

        /// <summary>
        /// What the camera rendered last.
        /// </summary>
        public struct EffectData
        {
            public string propertyName;
            public int size;
            public Color backgroundColor;

            public override string ToString() => $"{propertyName} {size}x{size} background {backgroundColor}";
        }

        private readonly GameObject _gameObject;
        private readonly string _propertyName;

        public ShaderPropertyEffectCamera(Settings settings, string shaderPropertyName)
        {
            _propertyName = shaderPropertyName;
            _gameObject = new GameObject(shaderPropertyName);
            Texture = new Texture2D(settings.resolution, settings.resolution) { name = shaderPropertyName };
            Update();
        }

        public Texture2D Texture { get; }

        public EffectData Data { get; private set; }

        public Color BackgroundColor { get; set; }

        public void Update()
        {
            Data = new EffectData { propertyName = _propertyName, size = Texture.width, backgroundColor = BackgroundColor };
        }

        public void Dispose()
        {
            UnityEngine.Object.Destroy(_gameObject);
        }
    }
}
