using System.Linq;

namespace CantDriveThis.Utils
{
    /// <summary>
    /// Logs tagged lines, filtered by the Logs section of the CDTEditorSettings.
    /// The tag is the context when it is a string, else the context's type name.
    /// </summary>
    public static class Log
    {
        public enum Level
        {
            DEBUG,
            ERROR
        }

        public static void Debug(object context, params object[] parts)
        {
            Write(Level.DEBUG, context, parts);
        }

        public static void Error(object context, params object[] parts)
        {
            Write(Level.ERROR, context, parts);
        }

        static void Write(Level level, object context, object[] parts)
        {
            var settings = CDTEditorSettings.Get();
            var tag = context as string ?? context.GetType().Name;
            if (settings.neverLog.Contains(tag) || (!settings.alwaysLog.Contains(tag) && level < settings.minimumLogLevel))
            {
                return;
            }
            var line = string.Join(" ", parts.Prepend("[" + tag + "]"));
            if (level == Level.ERROR)
            {
                UnityEngine.Debug.LogError(line);
            }
            else
            {
                UnityEngine.Debug.Log(line);
            }
        }
    }
}
