using System;
using System.IO;
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CombatOverhaulREwrite.Tests;

/// <summary>
/// Does the host's part once per test run: loads the plugin as BepInEx does, with Terraheim among the
/// loaded plugins and a config file that already holds an out-of-range "Stagger Reset Timer = 9".
/// Then makes the game objects that the tests hand to the game.
/// </summary>
internal static class Host
{
    public static readonly string ConfigFile;

    static Host()
    {
        Paths.ConfigPath = Path.Combine(Path.GetTempPath(), "cor-tests-" + Guid.NewGuid());
        ConfigFile = Path.Combine(Paths.ConfigPath, Plugin.GUID + ".cfg");
        Directory.CreateDirectory(Paths.ConfigPath);
        File.WriteAllText(ConfigFile, "[02- General]\nStagger Reset Timer = 9\n");
        Chainloader.PluginInfos["DasSauerkraut.Terraheim"] = new PluginInfo();
        Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("BepInEx_Manager").AddComponent<Plugin>();
    }

    public static T Spawn<T>(Vector3 position = default) where T : Character, new()
    {
        var gameObject = new GameObject(typeof(T).Name);
        gameObject.transform.position = position;
        var character = gameObject.AddComponent<T>();
        if (character is Humanoid humanoid) humanoid.m_unarmedWeapon = gameObject.AddComponent<ItemDrop>();
        if (character is Player player) Player.m_localPlayer = player;
        return character;
    }

    public static ItemDrop Item(string name, ItemDrop.ItemData.ItemType type = ItemDrop.ItemData.ItemType.OneHandedWeapon,
        string attack = "", string secondaryAttack = "")
    {
        var item = new GameObject(name).AddComponent<ItemDrop>();
        item.m_itemData.m_shared.m_name = name;
        item.m_itemData.m_shared.m_itemType = type;
        item.m_itemData.m_shared.m_attack.m_attackAnimation = attack;
        item.m_itemData.m_shared.m_secondaryAttack.m_attackAnimation = secondaryAttack;
        return item;
    }
}
