/*
 * Declares a MonoBehaviour whose Start and Update hooks have empty bodies.
 */
using UnityEngine;

public class SpecialEffectsTool : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
