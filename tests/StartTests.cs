/*
 * Checks plugin startup as Host performs it: the config file the plugin writes, the set of Harmony
 * patches it applies, clamping of an out-of-range config value that is then written back, and log
 * output routed through the plugin's logger.
 */
using System;
using System.IO;
using System.Linq;
using CombatOverhaulREwrite.Utils;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace CombatOverhaulREwrite.Tests;

public class StartTests
{
    [Fact]
    public void Start_WritesEveryEntryToTheConfigFileAndAppliesEveryPatch()
    {
        // Calling Host first runs its static constructor, which loads the plugin before anything
        // below is checked.
        var player = Host.Spawn<Player>();

        var lines = File.ReadAllLines(Host.ConfigFile);
        // Counts setting lines only: lines starting with # are comments, and each entry appears as
        // "key = value".
        Assert.Equal(93, lines.Count(line => !line.StartsWith('#') && line.Contains(" = ")));
        Assert.Contains("[02- General]", lines);
        Assert.Contains("Enable Negative Stamina = On", lines);
        // Names are sorted so the comparison doesn't depend on the order in which Harmony reports
        // patched methods.
        var patched = new Harmony(Plugin.GUID).GetPatchedMethods().Select(method => method.Name).Order();
        Assert.Equal(new[]
        {
            "AlwaysRotateCamera", "ApplyArmor", "BlockAttack", "GetAttackDrawPercentage", "GetJogSpeedFactor",
            "GetTooltip", "GetWeaponLoadingTime", "HaveStamina", "OnHit", "RPC_Damage", "RPC_UseStamina",
            "UpdateItemHashes", "UpdateStagger", "UpdateStats"
        }, patched);
        Assert.Same(Plugin._Instance.Logger, Plugin.CORLogger);
    }

    [Fact]
    public void StaggerResetTimer_FromConfigFile_IsClampedAndLastsThatLong()
    {
        var character = Host.Spawn<Character>();
        // Host's file sets the timer to 9; clamped to 5, the 10 blunt stagger damage must survive
        // 4.9 seconds and be cleared once another 0.2 takes the total past 5.
        character.Damage(new HitData { m_damage = { m_blunt = 10f } });

        character.UpdateStagger(4.9f);
        Assert.Equal(10f, character.m_staggerDamage);
        character.UpdateStagger(0.2f);
        Assert.Equal(0f, character.m_staggerDamage);
        // The clamped value is expected to be saved back to the file as 5.
        Assert.Contains("Stagger Reset Timer = 5", File.ReadAllLines(Host.ConfigFile));
    }

    [Fact]
    public void Logging_WritesThroughThePluginLogger()
    {
        Host.Spawn<Player>();
        var output = new StringWriter();
        var console = Console.Out;
        // Console output is captured, and the finally block restores it so a failing call doesn't
        // leave later tests writing into this buffer.
        Console.SetOut(output);
        try
        {
            Logging.LogWarning("shield cracked");
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains($"Warning:{Plugin.CORLogger.SourceName}] shield cracked", output.ToString());
    }
}
