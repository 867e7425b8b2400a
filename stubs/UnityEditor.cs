// Stand-in for the Unity editor's scripting API (UnityEditor), which no registry serves: assets are
// kept in memory by their path, and the editor loads, running the static constructors of the classes
// marked [InitializeOnLoad], before any asset is read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public class InitializeOnLoadAttribute : Attribute { }

    public static class AssetDatabase
    {
        static readonly Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();

        static AssetDatabase()
        {
            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes());
            foreach (var type in types.Where(t => t.IsDefined(typeof(InitializeOnLoadAttribute), false)).ToList())
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }

        public static void CreateAsset(UnityEngine.Object asset, string path) => assets[path] = asset;

        public static T LoadAssetAtPath<T>(string path) where T : UnityEngine.Object =>
            assets.TryGetValue(path, out var asset) ? asset as T : null;
    }
}
