/*
 * Keeps the listed lights and emissive materials dark until EnableLights is called. Awake stores
 * each material's emission color and sets it to black. EnableLights turns on every listed light
 * and writes the stored colors back.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightEnabler : MonoBehaviour
{
    public List<Material> emissionMaterialsToEnable;
    public List<Light> lightsToEnable;

    Dictionary<Material, Color> emissionColorValues = new Dictionary<Material, Color>();


    void Awake()
    {
        foreach (var emissionMaterialToEnable in emissionMaterialsToEnable)
        {
            // Add throws if the same material is listed twice.
            emissionColorValues.Add(emissionMaterialToEnable, emissionMaterialToEnable.GetColor("_EmissionColor"));

            emissionMaterialToEnable.SetColor("_EmissionColor", Color.black);
        }
    }

    public void EnableLights()
    {
        foreach (var light in lightsToEnable)
        {
            light.enabled = true;
        }

        foreach (var material in emissionMaterialsToEnable)
        {
            emissionColorValues.TryGetValue(material, out var color);
            material.SetColor("_EmissionColor", color);
        }
    }
}
