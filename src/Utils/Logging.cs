/*
 * Static helpers that pass info, warning, error and debug messages unchanged to the plugin's
 * shared CORLogger at the matching level.
 */
namespace CombatOverhaulREwrite.Utils;

internal class Logging
{
    public static void LogInfo(string info)
    {
        Plugin.CORLogger.LogInfo(info);
    }

    public static void LogWarning(string warning)
    {
        Plugin.CORLogger.LogWarning(warning);
    }

    public static void LogError(string error)
    {
        Plugin.CORLogger.LogError(error);
    }

    public static void LogDebug(string debug)
    {
        Plugin.CORLogger.LogDebug(debug);
    }
}
