/*
 * Starts a light or an emissive material dark and restores it when EnableLight is called. A Light
 * on the object takes precedence: its intensity is stored and set to zero. Without a Light, the
 * Renderer's material at materialIndex has its emission color stored and set to black.
 */
using UnityEngine;

public class SwitchableLightSource : MonoBehaviour
{
    Light light;
    Renderer renderer;

    public int materialIndex;

    Color initColor;
    float initStrength;
    string emissionString = "_EmissionColor";

    Material mat;

    void Awake()
    {
        light = GetComponent<Light>();
        renderer = GetComponent<Renderer>();

        if (light)
        {
            initStrength = light.intensity;
            light.intensity = 0;
        }
        else if (renderer)
        {
            // renderer.materials returns per-renderer copies, so other objects that share the
            // material keep their emission.
            mat = renderer.materials[materialIndex];
            initColor = mat.GetColor(emissionString);
            mat.SetColor(emissionString, Color.black);
        }
    }

    public void EnableLight()
    {
        if (light)
        {
            light.intensity = initStrength;
        }
        else if (renderer)
        {
            mat.SetColor(emissionString, initColor);
        }
    }    
}
