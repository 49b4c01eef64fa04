/*
 * Registers extra per-attack tuning for two weapon kinds recognised by item name. AddTerraheimData
 * merges three keyed tables into the shared WeaponUtils tables and puts GetWeaponType at the head
 * of WeaponTypeCheckers. Each key pairs a weapon-type code with an attack animation name, so an
 * entry applies only when the item gets that code and the attack plays that animation.
 * ObjectDBPatch later reads the rotation and stagger tables by the same key.
 */
using System;
using System.Collections.Generic;
using CombatOverhaulREwrite.System;
using static CombatOverhaulREwrite.Utils.WeaponUtils;
using static CombatOverhaulREwrite.Utils.ConfigSettings;

// ReSharper disable InconsistentNaming

namespace CombatOverhaulREwrite.Integrations;

internal class TerraheimUtils
{
    /// <summary>
    /// Each float is read from its config entry once, when this class is first initialised, so
    /// later config edits do not reach these tables.
    /// </summary>
    private static readonly Dictionary<Tuple<int, string>, float> AttackRotationValues = new()
    {
        { new Tuple<int, string>(202, "battleaxe_attack"), BattleaxesAttackRotationModifier.Value },
        { new Tuple<int, string>(202, "battleaxe_secondary"), BattleaxesSpecialAttackRotationModifier.Value },
        { new Tuple<int, string>(201, "battleaxe_attack"), BattleaxesAttackRotationModifier.Value },
        { new Tuple<int, string>(201, "swing_sledge"), SledgehammerAttackRotationModifier.Value },
    };

    private static readonly Dictionary<Tuple<int, string>, float> AttackStaggerValues = new()
    {
        { new Tuple<int, string>(202, "battleaxe_attack"), BattleaxesStaggerBonus.Value },
        { new Tuple<int, string>(202, "battleaxe_secondary"), BattleaxesSpecialStaggerBonus.Value },
        { new Tuple<int, string>(201, "battleaxe_attack"), BattleaxesStaggerBonus.Value },
        { new Tuple<int, string>(201, "swing_sledge"), SledgehammerStaggerBonus.Value },
    };

    /// <summary>
    /// The sledge swing entry keeps blunt and zeroes slash, pierce, chop and pickaxe, while the
    /// secondary entry keeps pierce instead of blunt; every elemental factor stays at 1.
    /// </summary>
    private static readonly Dictionary<Tuple<int, string>, HitData.DamageTypes> AttackDamageType = new()
    {
        {
            new Tuple<int, string>(201, "swing_sledge"),
            new HitData.DamageTypes { m_blunt = 1f, m_slash = 0f, m_pierce = 0f, m_chop = 0f, m_pickaxe = 0f, m_fire = 1f, m_frost = 1f, m_lightning = 1f, m_poison = 1f, m_spirit = 1f }
        },
        {
            new Tuple<int, string>(202, "battleaxe_secondary"),
            new HitData.DamageTypes { m_blunt = 0f, m_slash = 0f, m_pierce = 1f, m_chop = 0f, m_pickaxe = 0f, m_fire = 1f, m_frost = 1f, m_lightning = 1f, m_poison = 1f, m_spirit = 1f }
        },
    };

    public static void AddTerraheimData()
    {
        CombatOverhaulREwrite.Utils.WeaponUtils.AttackRotationValues.Merge(AttackRotationValues);
        CombatOverhaulREwrite.Utils.WeaponUtils.AttackStaggerValues.Merge(AttackStaggerValues);
        CombatOverhaulREwrite.Utils.WeaponUtils.AttackDamageType.Merge(AttackDamageType);
        // Inserting at index 0 puts this checker ahead of those already registered.
        WeaponTypeCheckers.Insert(0, GetWeaponType);
    }

    private static int GetWeaponType(ItemDrop.ItemData itemData)
    {
        if (IsAxehammer(itemData))
        {
            return 201;
        }
        if (IsHalberd(itemData))
        {
            return 202;
        }
        // 100 means no match from this checker, so the next checker decides.
        return 100;
    }

    private static bool IsAxehammer(ItemDrop.ItemData itemData)
    {
        // Both tests use the lowercased name, and IsAxehammer is checked first, so a name matching
        // both checks gets 201.
        return itemData.m_shared.m_name.ToLower().Contains("_battleaxe") &&
               itemData.m_shared.m_name.ToLower().Contains("_sledge");
    }

    private static bool IsHalberd(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_battleaxe_silver");
    }
}
