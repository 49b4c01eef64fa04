/*
 * Rewrites shared stats on each weapon item in ObjectDB after its item hashes are rebuilt, running
 * the damage, movement, rotation and stagger changes in that order for each weapon. Rotation and
 * stagger look up a (weapon type, animation name) key in the WeaponUtils tables. The lookup is
 * done separately for the primary and the secondary attack, and the stat is left untouched when no
 * entry matches.
 */
using System;
using System.Linq;
using HarmonyLib;
using static CombatOverhaulREwrite.Utils.ConfigSettings;
using static CombatOverhaulREwrite.Utils.WeaponUtils;

namespace CombatOverhaulREwrite.Patches;

[HarmonyPatch(typeof(ObjectDB))]
internal class ObjectDBPatch
{
    [HarmonyPatch(nameof(ObjectDB.UpdateItemHashes))]
    [HarmonyPostfix]
    public static void UpdateItemHashes_Postfix(ObjectDB __instance)
    {
        foreach (var itemDrop in __instance.m_items.Select(item => item.GetComponent<ItemDrop>())
                     .Where(component => component.m_itemData.IsWeapon()))
        {
            ApplyWeaponDamageStatChanges(itemDrop);
            ApplyWeaponMovementStatChanges(itemDrop);
            ApplyWeaponRotationStatChanges(itemDrop);
            ApplyWeaponStaggerStatChanges(itemDrop);
        }
    }

    private static void ApplyWeaponRotationStatChanges(ItemDrop itemDrop)
    {
        // Tuple compares by value, so a freshly built key finds the table entry with the same code
        // and animation name.
        Tuple<int, string> attackKey = new(GetWeaponType(itemDrop.m_itemData),
            itemDrop.m_itemData.m_shared.m_attack.m_attackAnimation);
        if (AttackRotationValues.TryGetValue(attackKey, out var value))
        {
            itemDrop.m_itemData.m_shared.m_attack.m_speedFactorRotation = value;
        }

        // The secondary attack is looked up on its own, so a weapon can match for one attack and
        // not the other.
        attackKey = new Tuple<int, string>(GetWeaponType(itemDrop.m_itemData),
            itemDrop.m_itemData.m_shared.m_secondaryAttack.m_attackAnimation);
        if (AttackRotationValues.TryGetValue(attackKey, out float value2))
        {
            itemDrop.m_itemData.m_shared.m_secondaryAttack.m_speedFactorRotation = value2;
        }
    }

    private static void ApplyWeaponStaggerStatChanges(ItemDrop itemDrop)
    {
        Tuple<int, string> attackKey = new(GetWeaponType(itemDrop.m_itemData),
            itemDrop.m_itemData.m_shared.m_attack.m_attackAnimation);
        if (AttackStaggerValues.TryGetValue(attackKey, out var value))
        {
            itemDrop.m_itemData.m_shared.m_attack.m_staggerMultiplier = value;
        }

        attackKey = new Tuple<int, string>(GetWeaponType(itemDrop.m_itemData),
            itemDrop.m_itemData.m_shared.m_secondaryAttack.m_attackAnimation);
        if (AttackStaggerValues.TryGetValue(attackKey, out float value2))
        {
            itemDrop.m_itemData.m_shared.m_secondaryAttack.m_staggerMultiplier = value2;
        }
    }

    private static void ApplyWeaponMovementStatChanges(ItemDrop itemDrop)
    {
        if (IsBattleaxe(itemDrop.m_itemData))
        {
            itemDrop.m_itemData.m_shared.m_movementModifier = BattleaxesMovementSpeedModifier.Value;
        }

        // This check runs after the battleaxe case, so a weapon matching both ends up with the
        // greatsword value.
        if (IsGreatSword(itemDrop.m_itemData))
        {
            itemDrop.m_itemData.m_shared.m_movementModifier = GreatswordMovementSpeedModifier.Value;
        }
    }

    private static void ApplyWeaponDamageStatChanges(ItemDrop itemDrop)
    {
        if (IsSword(itemDrop.m_itemData))
        {
            // Only the secondary attack's damage multiplier changes; the primary attack keeps its
            // own.
            itemDrop.m_itemData.m_shared.m_secondaryAttack.m_damageMultiplier = SwordsSpecialDamage.Value;
        }
    }
}
