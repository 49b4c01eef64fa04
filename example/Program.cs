// The start: does the host's part and no more. It loads the plugin as BepInEx does, lets the game load
// two weapons into its item database, and prints what the plugin made of them.
using System;
using System.IO;
using CombatOverhaulREwrite;
using UnityEngine;

// AddComponent runs Plugin.Awake at once, so the config file is written and the patches are
// applied before any object below is made.
var plugin = new GameObject("BepInEx_Manager").AddComponent<Plugin>();
Console.WriteLine($"Config file: {Path.GetFullPath(plugin.Config.ConfigFilePath)}");

Player.m_localPlayer = new GameObject("Player").AddComponent<Player>();
var objectDB = new GameObject("ObjectDB").AddComponent<ObjectDB>();
var sword = AddWeapon("$item_sword_iron", "swing_longsword", "sword_secondary");
var greatsword = AddWeapon("$item_krom", "greatsword", "greatsword_secondary");
// Runs after both weapons are set up and in m_items; it rebuilds m_itemByHash from each object's
// name hash.
objectDB.UpdateItemHashes();

foreach (var weapon in new[] { sword, greatsword })
{
    var shared = weapon.m_itemData.m_shared;
    // Every Attack field printed here starts at 1 and m_movementModifier at 0, so any other value
    // was set by the plugin.
    Console.WriteLine($"{shared.m_name}: attack turn speed {shared.m_attack.m_speedFactorRotation}, " +
                      $"stagger {shared.m_attack.m_staggerMultiplier}, special attack turn speed " +
                      $"{shared.m_secondaryAttack.m_speedFactorRotation}, stagger {shared.m_secondaryAttack.m_staggerMultiplier}, " +
                      $"damage {shared.m_secondaryAttack.m_damageMultiplier}, movement {shared.m_movementModifier}");
    // The description is empty, so the tooltip starts with a newline that Trim removes; the
    // backstab line shows the 3 set in AddWeapon.
    Console.WriteLine(ItemDrop.ItemData.GetTooltip(weapon.m_itemData, 1, false, 0f).Trim());
}

// The object name and m_name get the same token.
ItemDrop AddWeapon(string name, string attack, string secondaryAttack)
{
    var gameObject = new GameObject(name);
    var weapon = gameObject.AddComponent<ItemDrop>();
    weapon.m_itemData.m_shared.m_name = name;
    weapon.m_itemData.m_shared.m_itemType = ItemDrop.ItemData.ItemType.TwoHandedWeapon;
    weapon.m_itemData.m_shared.m_backstabBonus = 3f;
    weapon.m_itemData.m_shared.m_attack.m_attackAnimation = attack;
    weapon.m_itemData.m_shared.m_secondaryAttack.m_attackAnimation = secondaryAttack;
    objectDB.m_items.Add(gameObject);
    return weapon;
}
