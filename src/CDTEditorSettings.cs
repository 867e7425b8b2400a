using System.Collections.Generic;
using CantDriveThis.Utils;
using Sirenix.OdinInspector;
using UnityEditor;
using UnityEngine;

[CreateAssetMenu(fileName = "CDTEditorSettings", menuName = "CDTEditorSettings")]
public class CDTEditorSettings : ScriptableObject
{
    private static CDTEditorSettings settings;
	/// <summary>
	/// Get and CreateDefaultAsset both read this path, so moving the asset means changing it here.
	/// </summary>
	private static string settingsAssetPath = "Assets/StateMachine/CDTEditor/CDTEditorSettings.asset";

    /// <summary>
    /// Loads the project asset on first call and caches it. If none exists, it returns an unsaved
    /// instance with default values, and that instance stays cached even if the asset is created
    /// later.
    /// </summary>
    public static CDTEditorSettings Get()
    {
        if (settings == null)
        {
            settings = AssetDatabase.LoadAssetAtPath<CDTEditorSettings>(settingsAssetPath);
        }
        if (settings == null)
        {
            settings = CreateInstance(typeof(CDTEditorSettings)) as CDTEditorSettings;
        }
        return settings;
    }

    /// <summary>
    /// Creates the asset only when it is missing, so existing settings are never overwritten.
    /// </summary>
    public static void CreateDefaultAsset()
    {
        if (AssetDatabase.LoadAssetAtPath<CDTEditorSettings>(settingsAssetPath) == null)
        {
            AssetDatabase.CreateAsset(CreateInstance<CDTEditorSettings>(), settingsAssetPath);
        }
    }

	[Header("Networking")]
    /// <summary> Activates offline mode </summary>
    public bool offlineMode = false;
    /// <summary> AI is driver </summary>
    [LabelText("AI is always Driver")]
    public bool aiIsAlwaysDriver = false;
	/// <summary> dont move player  </summary>
    public bool aiDriversDontMove = false;
    /// <summary> dont build anything (level must be prebuild) </summary>
    public bool aiBuildersDontBuild = false;

	[Header("Assets")]
	public bool simulationMode = true;
    public bool music = true;

    [Header("Input")]
    public bool disableVibration = false;

    [Header("GameLogic")]
    /// <summary> AI is builder </summary>
    [LabelText("AI is always Builder")]
    public bool aiIsAlwaysBuilder = true;
    /// <summary> disable speed death </summary>
    [LabelText("Disable Speeddeath")]
    public bool disableSpeedDeath = true;

    [Header("Cheats")]
    /// <summary> unlock all customization </summary>
    public bool unlockAllCustomization  = false;

    [Header("Logs")]
    public Log.Level minimumLogLevel = Log.Level.DEBUG;
    public List<string> alwaysLog = new List<string>();
    public List<string> neverLog = new List<string>();

    [Header("Debug")]
    /// <summary> disables fps counter </summary>
    public bool disableFpsCounter = false;

    [Header("Shortcuts")]
    /// <summary> skip individual frames of cut scene and end screen. </summary>
    public bool skipFrameSelection = false;
    /// <summary> skip complete cut scene and end screen, jump directly to next level. </summary>
    public bool skipGameLogicSelection = false;
}
