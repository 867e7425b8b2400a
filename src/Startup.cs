/*
 * Each time the editor loads scripts, creates the CDTEditorSettings asset if it is missing.
 */
using UnityEditor;
using UnityEngine;

[InitializeOnLoad]
public class Startup
{
    static Startup()
    {
        CDTEditorSettings.CreateDefaultAsset();
    }
}
