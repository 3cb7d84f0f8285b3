/*
 * Keeps a ShaderPropertyEffectCamera in step with this component's enabled state, both in play
 * mode and, through ExecuteInEditMode, in the editor. OnEnable deletes any scene object named
 * after the shader property, disposes any previous camera and builds a new one from the serialized
 * settings. Update optionally feeds the camera the atmosphere's light-map color before ticking it,
 * and OnDisable disposes it.
 */
using UnityEngine;
using Fennelia.Cartography.Effects;
using Fennelia.AtmosphereNS;

[ExecuteInEditMode]
public class CartographyPropertyEffectCamera : MonoBehaviour
{
    [SerializeField] private string _shaderPropertyName;
    [SerializeField] private bool _inheritColorFromAtmosphere;
    [SerializeField] private ShaderPropertyEffectCamera.Settings _settings;
    private ShaderPropertyEffectCamera _effectCamera;

    void OnEnable()
    {
        GameObject oldCameraObject = GameObject.Find(_shaderPropertyName);
        if(oldCameraObject != null)
        {
            // Destroy is for play mode; in edit mode Unity needs DestroyImmediate.
            if(Application.isPlaying)
            {
                Destroy(oldCameraObject);
            }
            else
            {
                DestroyImmediate(oldCameraObject);
            }
        }
        
        _effectCamera?.Dispose();
        _effectCamera = new ShaderPropertyEffectCamera(_settings, _shaderPropertyName);
    }

    void Update()
    {
        if(_inheritColorFromAtmosphere)
        {
            _effectCamera.BackgroundColor = Atmosphere.ambience.lightMapColor;
        }

        _effectCamera?.Update();
    }

    private void OnDisable()
    {
        _effectCamera?.Dispose();
    }
}
