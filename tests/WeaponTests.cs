/*
 * Checks weapon changes the plugin makes when the item database loads and while items are used:
 * attack values chosen by item name and animation, movement penalties for two-handers, Terraheim
 * weapon types, tooltip lines, bow draw and crossbow reload scaling with skill, jog speed while
 * drawing, and when the camera turns the character. Each test builds items with Host.Item and,
 * where needed, a player with Host.Spawn, then reads back what the patched methods return or set.
 */
using CombatOverhaulREwrite.Utils;
using UnityEngine;
using Xunit;
using static ItemDrop.ItemData.ItemType;

namespace CombatOverhaulREwrite.Tests;

public class WeaponTests
{
    /// <summary>
    /// Registers the item in a new ObjectDB and calls UpdateItemHashes, one of the patched methods,
    /// so the plugin rewrites the item's shared data before it is returned for checking.
    /// </summary>
    private static ItemDrop.ItemData.SharedData Load(ItemDrop item)
    {
        var objectDB = new GameObject("ObjectDB").AddComponent<ObjectDB>();
        objectDB.m_items.Add(item.gameObject);
        objectDB.UpdateItemHashes();
        return item.m_itemData.m_shared;
    }

    [Fact]
    public void ItemDatabaseLoad_SetsTableValuesAndMovementModifiers()
    {
        var sword = Load(Host.Item("$item_sword_iron", attack: "swing_longsword", secondaryAttack: "sword_secondary"));
        var battleaxe = Load(Host.Item("$item_battleaxe", TwoHandedWeapon));
        var greatsword = Load(Host.Item("$item_krom", TwoHandedWeapon));
        // The hammer serves as the control: its rotation, stagger and damage multipliers must stay
        // at 1 and its movement modifier at 0.
        var other = Load(Host.Item("$item_hammer", attack: "swing_hammer"));

        Assert.Equal((0.4f, 0.3f), (sword.m_attack.m_speedFactorRotation, sword.m_secondaryAttack.m_speedFactorRotation));
        Assert.Equal((0.7f, 0.7f), (sword.m_attack.m_staggerMultiplier, sword.m_secondaryAttack.m_staggerMultiplier));
        Assert.Equal(2.5f, sword.m_secondaryAttack.m_damageMultiplier);
        // Both two-handers get the same -0.1 movement modifier.
        Assert.Equal((-0.1f, -0.1f), (battleaxe.m_movementModifier, greatsword.m_movementModifier));
        Assert.Equal((1f, 1f, 1f, 0f), (other.m_attack.m_speedFactorRotation, other.m_attack.m_staggerMultiplier,
            other.m_secondaryAttack.m_damageMultiplier, other.m_movementModifier));
    }

    [Fact]
    public void Terraheim_AxehammerAndHalberdGetTheirOwnTypes()
    {
        // With Terraheim listed as loaded by Host, this battleaxe with a sledge secondary swing is
        // expected to get its own rotation and stagger values for each attack.
        var axehammer = Load(Host.Item("$item_battleaxe_sledge", TwoHandedWeapon, "battleaxe_attack", "swing_sledge"));

        Assert.Equal((0.7f, 1.5f), (axehammer.m_attack.m_speedFactorRotation, axehammer.m_attack.m_staggerMultiplier));
        Assert.Equal((0.3f, 1.6f),
            (axehammer.m_secondaryAttack.m_speedFactorRotation, axehammer.m_secondaryAttack.m_staggerMultiplier));
        // The silver battleaxe and the plain battleaxe must map to different type numbers.
        Assert.Equal(202, WeaponUtils.GetWeaponType(Host.Item("$item_battleaxe_silver", TwoHandedWeapon).m_itemData));
        Assert.Equal(108, WeaponUtils.GetWeaponType(Host.Item("$item_battleaxe", TwoHandedWeapon).m_itemData));
    }

    [Fact]
    public void Tooltip_AddsScaledBackstabThenCriticalThenFlankingForKnives()
    {
        var player = Host.Spawn<Player>();
        // At Sneak level 50 the base backstab of 3x is expected to show a scaled 2.25x in yellow.
        player.m_skills.GetSkill(Skills.SkillType.Sneak).m_level = 50f;
        var sword = Host.Item("$item_sword_iron").m_itemData;
        var knife = Host.Item("$item_knife_copper").m_itemData;
        var shield = Host.Item("$item_shield_wood", Shield).m_itemData;
        sword.m_shared.m_backstabBonus = knife.m_shared.m_backstabBonus = shield.m_shared.m_backstabBonus = 3f;

        // Expected order is backstab then critical: swords show 2.2x critical, knives 3x critical
        // plus a 2x flanking line, and the shield only the backstab line.
        Assert.Equal("\n$item_backstab: <color=orange>3x</color> <color=yellow>(2.25x)</color>" +
                     "\n$core_critical: <color=orange>2.2x</color>", ItemDrop.ItemData.GetTooltip(sword, 1, false, 0f));
        Assert.EndsWith("(2.25x)</color>\n$core_critical: <color=orange>3x</color>\n$core_flanking: <color=orange>2x</color>",
            ItemDrop.ItemData.GetTooltip(knife, 1, false, 0f));
        Assert.Equal("\n$item_backstab: <color=orange>3x</color>", ItemDrop.ItemData.GetTooltip(shield, 1, false, 0f));
    }

    [Fact]
    public void BowDraw_ScalesWithBowsSkill()
    {
        var player = Host.Spawn<Player>();
        var bow = Host.Item("$item_bow", Bow).m_itemData;
        bow.m_shared.m_skillType = Skills.SkillType.Bows;
        bow.m_shared.m_attack.m_drawDurationMin = 2f;
        player.m_rightItem = bow;
        player.m_attackDrawTime = 1f;

        // A draw time of 1 against a minimum of 2 gives 0.5 at skill 0; at Bows level 100 the same
        // time is expected to count as fully drawn, and a non-bow weapon reads 0.
        Assert.Equal(0.5f, player.GetAttackDrawPercentage());
        player.m_skills.GetSkill(Skills.SkillType.Bows).m_level = 100f;
        Assert.Equal(1f, player.GetAttackDrawPercentage());
        player.m_rightItem = Host.Item("$item_sword_iron").m_itemData;
        Assert.Equal(0f, player.GetAttackDrawPercentage());
    }

    [Fact]
    public void CrossbowReload_ScalesWithCrossbowsSkill()
    {
        var player = Host.Spawn<Player>();
        var crossbow = Host.Item("$item_crossbow_arbalest", Bow).m_itemData;
        crossbow.m_shared.m_skillType = Skills.SkillType.Crossbows;
        crossbow.m_shared.m_attack.m_requiresReload = true;
        crossbow.m_shared.m_attack.m_reloadTime = 4f;
        player.m_rightItem = crossbow;
        player.m_skills.GetSkill(Skills.SkillType.Crossbows).m_level = 50f;

        // At Crossbows level 50 the 4-second reload is expected to be divided by 1.5, while a
        // sword reports 1.
        Assert.Equal(4f / 1.5f, crossbow.GetWeaponLoadingTime(), 4);
        Assert.Equal(1f, Host.Item("$item_sword_iron").m_itemData.GetWeaponLoadingTime());
    }

    [Fact]
    public void BowMovement_IsHalvedWhileDrawing()
    {
        var player = Host.Spawn<Player>();

        // With no draw in progress jog speed is unchanged; a draw time of 1 is expected to halve
        // it.
        Assert.Equal(1f, player.GetJogSpeedFactor());
        player.m_attackDrawTime = 1f;
        Assert.Equal(0.5f, player.GetJogSpeedFactor());
    }

    [Fact]
    public void CameraRotation_TurnsTheCharacterOnlyWithAWeaponDrawnAndNotRunning()
    {
        var player = Host.Spawn<Player>();

        // Unarmed, the camera doesn't turn the character; holding a sword makes it turn, and
        // running turns it off again.
        Assert.False(player.AlwaysRotateCamera());
        player.m_rightItem = Host.Item("$item_sword_iron").m_itemData;
        Assert.True(player.AlwaysRotateCamera());
        player.m_running = true;
        Assert.False(player.AlwaysRotateCamera());
    }
}
