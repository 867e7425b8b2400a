using UnityEngine;

public class Startup
{
    static Startup()
    {
        CDTEditorSettings.CreateDefaultAsset();
    }
}
