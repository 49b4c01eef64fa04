/*
 * Entry point the loader creates. Awake publishes the instance and its logger through static
 * fields and binds the config. It adds data through TerraheimUtils only when the plugin keyed by
 * TerraheimGUID is already loaded. Last, it applies every Harmony patch in the assembly.
 */
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using BepInEx.Logging;
using CombatOverhaulREwrite.Integrations;
using CombatOverhaulREwrite.Utils;
using HarmonyLib;

namespace CombatOverhaulREwrite;

[BepInPlugin(GUID, "Combat Overhaul REwrite", "1.0.0")]
public class Plugin : BaseUnityPlugin
{
    public const string GUID = "CombatOverhaulREwrite";
    private const string TerraheimGUID = "DasSauerkraut.Terraheim";

    /// <summary>
    /// The null! initialisers only quiet nullable warnings; both fields hold null until Awake has
    /// run.
    /// </summary>
    public static Plugin _Instance = null!;
    public static ManualLogSource CORLogger = null!;

    /// <summary>
    /// The config is bound first, because the weapon tables and two transpilers read its values.
    /// </summary>
    private void Awake()
    {
        _Instance = this;
        CORLogger = Logger;
        ConfigSettings.Init();
        if (Chainloader.PluginInfos.ContainsKey(TerraheimGUID)) TerraheimUtils.AddTerraheimData();
        new Harmony(GUID).PatchAll(typeof(Plugin).Assembly);
    }

    /// <summary>
    /// A thin wrapper over Config.Bind, so code that holds the plugin can bind entries into this
    /// plugin's own config file.
    /// </summary>
    public ConfigEntry<T> config<T>(string section, string key, T defaultValue, ConfigDescription description)
    {
        return Config.Bind(section, key, defaultValue, description);
    }
}
