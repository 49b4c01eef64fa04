/*
 * Sorts items into numeric weapon types by substrings of their shared name, then looks up per-type
 * and per-attack tuning: rotation, stagger, damage-type overrides, critical and flanking bonuses,
 * and flanking angles. Tables use a weapon type, or a (weapon type, animation name) tuple, as the
 * key. Every getter that takes an item resolves the type through GetWeaponType, which runs the
 * WeaponTypeCheckers list. Attacks can also be written as "{CORE_type_attack}" text, which is
 * parsed from or removed from the string form of a hit's status-effect hash.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace CombatOverhaulREwrite.Utils;

internal abstract class WeaponUtils
{
    public static ItemDrop.ItemData _attackWeapon = null;

    /// <summary>
    /// Rotation modifier for each (weapon type, animation name) pair. Tuple keys compare by value,
    /// so a newly built tuple finds its entry. Config values are copied in once when the static
    /// fields initialize. Type 111 reuses the club settings, and types 109 and 114 have no entry.
    /// </summary>
    public static readonly Dictionary<Tuple<int, string>, float> AttackRotationValues = new()
    {
        { new Tuple<int, string>(101, "swing_longsword"), ConfigSettings.SwordsAttackRotationModifier.Value },
        { new Tuple<int, string>(101, "sword_secondary"), ConfigSettings.SwordsSpecialAttackRotationModifier.Value },

        { new Tuple<int, string>(102, "knife_stab"), ConfigSettings.KnivesAttackRotationModifier.Value },
        { new Tuple<int, string>(102, "knife_secondary"), ConfigSettings.KnivesSpecialAttackRotationModifier.Value },

        { new Tuple<int, string>(103, "swing_longsword"), ConfigSettings.ClubsAttackRotationModifier.Value },
        { new Tuple<int, string>(103, "mace_secondary"), ConfigSettings.ClubsSpecialAttackRotationModifier.Value },

        { new Tuple<int, string>(104, "swing_sledge"), ConfigSettings.SledgehammerAttackRotationModifier.Value },

        { new Tuple<int, string>(105, "atgeir_attack"), ConfigSettings.PolearmsAttackRotationModifier.Value },
        { new Tuple<int, string>(105, "atgeir_secondary"), ConfigSettings.PolearmsSpecialAttackRotationModifier.Value },

        { new Tuple<int, string>(106, "spear_poke"), ConfigSettings.SpearsAttackRotationModifier.Value },
        { new Tuple<int, string>(106, "spear_throw"), ConfigSettings.SpearsSpecialAttackRotationModifier.Value },

        { new Tuple<int, string>(107, "swing_axe"), ConfigSettings.AxesAttackRotationModifier.Value },

        { new Tuple<int, string>(108, "battleaxe_attack"), ConfigSettings.BattleaxesAttackRotationModifier.Value },
        { new Tuple<int, string>(108, "battleaxe_secondary"), ConfigSettings.BattleaxesSpecialAttackRotationModifier.Value },

        { new Tuple<int, string>(110, "swing_pickaxe"), ConfigSettings.PickaxesAttackRotationModifier.Value },

        { new Tuple<int, string>(111, "swing_longsword"), ConfigSettings.ClubsAttackRotationModifier.Value },

        { new Tuple<int, string>(112, "dual_knives"), ConfigSettings.DualKnivesAttackRotationModifier.Value },
        { new Tuple<int, string>(112, "dual_knives_secondary"), ConfigSettings.DualKnivesSpecialAttackRotationModifier.Value },

        { new Tuple<int, string>(113, "greatsword"), ConfigSettings.GreatswordAttackRotationModifier.Value },
        { new Tuple<int, string>(113, "greatsword_secondary"), ConfigSettings.GreatswordSpecialAttackRotationModifier.Value }
    };

    /// <summary>
    /// Stagger bonus, keyed the same way as the rotation table. Unlike that table, it has entries
    /// for bows (109, "bow_fire") and crossbows (114, "crossbow_fire"). The torch type 111 again
    /// takes the club bonus.
    /// </summary>
    public static readonly Dictionary<Tuple<int, string>, float> AttackStaggerValues = new()
    {
        { new Tuple<int, string>(101, "swing_longsword"), ConfigSettings.SwordsStaggerBonus.Value },
        { new Tuple<int, string>(101, "sword_secondary"), ConfigSettings.SwordsSpecialStaggerBonus.Value },

        { new Tuple<int, string>(102, "knife_stab"), ConfigSettings.KnivesStaggerBonus.Value },
        { new Tuple<int, string>(102, "knife_secondary"), ConfigSettings.KnivesSpecialStaggerBonus.Value },

        { new Tuple<int, string>(103, "swing_longsword"), ConfigSettings.ClubsStaggerBonus.Value },
        { new Tuple<int, string>(103, "mace_secondary"), ConfigSettings.ClubsSpecialStaggerBonus.Value },

        { new Tuple<int, string>(104, "swing_sledge"), ConfigSettings.SledgehammerStaggerBonus.Value },

        { new Tuple<int, string>(105, "atgeir_attack"), ConfigSettings.PolearmsStaggerBonus.Value },
        { new Tuple<int, string>(105, "atgeir_secondary"), ConfigSettings.PolearmsSpecialStaggerBonus.Value },

        { new Tuple<int, string>(106, "spear_poke"), ConfigSettings.SpearsStaggerBonus.Value },
        { new Tuple<int, string>(106, "spear_throw"), ConfigSettings.SpearsSpecialStaggerBonus.Value },

        { new Tuple<int, string>(107, "swing_axe"), ConfigSettings.AxesStaggerBonus.Value },

        { new Tuple<int, string>(108, "battleaxe_attack"), ConfigSettings.BattleaxesStaggerBonus.Value },
        { new Tuple<int, string>(108, "battleaxe_secondary"), ConfigSettings.BattleaxesSpecialStaggerBonus.Value },

        { new Tuple<int, string>(109, "bow_fire"), ConfigSettings.BowsStaggerBonus.Value },

        { new Tuple<int, string>(110, "swing_pickaxe"), ConfigSettings.PickaxesStaggerBonus.Value },

        { new Tuple<int, string>(111, "swing_longsword"), ConfigSettings.ClubsStaggerBonus.Value },

        { new Tuple<int, string>(112, "dual_knives"), ConfigSettings.DualKnivesStaggerBonus.Value },
        { new Tuple<int, string>(112, "dual_knives_secondary"), ConfigSettings.DualKnivesSpecialStaggerBonus.Value },

        { new Tuple<int, string>(113, "greatsword"), ConfigSettings.GreatswordStaggerBonus.Value },
        { new Tuple<int, string>(113, "greatsword_secondary"), ConfigSettings.GreatswordSpecialStaggerBonus.Value },

        { new Tuple<int, string>(114, "crossbow_fire"), ConfigSettings.CrossbowsStaggerBonus.Value }
    };
    
    /// <summary>
    /// Damage-type overrides exist only for the secondary attacks of types 101, 105, 108 and 113.
    /// Every field is 0 or 1, and entries differ only in which of blunt, slash and pierce is 1.
    /// Read through GetDamageTypes.
    /// </summary>
    public static readonly Dictionary<Tuple<int, string>, HitData.DamageTypes> AttackDamageType = new()
    {
        {
            new Tuple<int, string>(101, "sword_secondary"), new HitData.DamageTypes
            {
                m_blunt = 0, m_slash = 0, m_pierce = 1, m_chop = 0, m_pickaxe = 0, m_fire = 1, m_frost = 1,
                m_lightning = 1, m_poison = 1, m_spirit = 1
            }
        },
        {
            new Tuple<int, string>(105, "atgeir_secondary"), new HitData.DamageTypes
            {
                m_blunt = 0, m_slash = 1, m_pierce = 0, m_chop = 0, m_pickaxe = 0, m_fire = 1, m_frost = 1,
                m_lightning = 1, m_poison = 1, m_spirit = 1
            }
        },
        {
            new Tuple<int, string>(108, "battleaxe_secondary"), new HitData.DamageTypes
            {
                m_blunt = 1, m_slash = 0, m_pierce = 0, m_chop = 0, m_pickaxe = 0, m_fire = 1, m_frost = 1,
                m_lightning = 1, m_poison = 1, m_spirit = 1
            }
        },
        {
            new Tuple<int, string>(113, "greatsword_secondary"), new HitData.DamageTypes
            {
                m_blunt = 1, m_slash = 0, m_pierce = 0, m_chop = 0, m_pickaxe = 0, m_fire = 1, m_frost = 1,
                m_lightning = 1, m_poison = 1, m_spirit = 1
            }
        }
    };

    /// <summary>
    /// Critical bonus for each weapon type. If EnableCustomCriticalBonus is set at initialization,
    /// the config values are used; otherwise the built-in values apply: 2.2 for swords, 3 for
    /// knives and dual knives, 2 for the rest. Type 111 and the unclassified 100 have no entry and
    /// get the getters' fallbacks.
    /// </summary>
    private static readonly Dictionary<int, float> WeaponCriticalBonuses = new()
    {
        { 101, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.SwordsCriticalBonus.Value : 2.2f },
        { 102, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.KnivesCriticalBonus.Value : 3f },
        { 103, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.ClubsCriticalBonus.Value : 2f },
        { 104, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.SledgehammerCriticalBonus.Value : 2f },
        { 105, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.PolearmsCriticalBonus.Value : 2f },
        { 106, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.SpearsCriticalBonus.Value : 2f },
        { 107, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.AxesCriticalBonus.Value : 2f },
        { 108, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.BattleaxesCriticalBonus.Value : 2f },
        { 109, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.BowsCriticalBonus.Value : 2f },
        { 110, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.PickaxesCriticalBonus.Value : 2f },
        { 112, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.DualKnivesCriticalBonus.Value : 3f },
        { 113, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.GreatswordCriticalBonus.Value : 2f },
        { 114, ConfigSettings.EnableCustomCriticalBonus.Value ? ConfigSettings.CrossbowsCriticalBonus.Value : 2f }
    };

    /// <summary>
    /// Flanking bonus for each weapon type, from config or else 1 (2 for knives and dual knives).
    /// Bows (109) and crossbows (114) stay at 1 whatever the config says. Sledges (104) and torches
    /// (111) have no entry and fall back to 1.2 in the getters.
    /// </summary>
    private static readonly Dictionary<int, float> WeaponFlankingBonuses = new()
    {
        { 101, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.SwordsFlankingBonus.Value : 1f },
        { 102, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.KnivesFlankingBonus.Value : 2f },
        { 103, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.ClubsFlankingBonus.Value : 1f },
        { 105, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.PolearmsFlankingBonus.Value : 1f },
        { 106, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.SpearsFlankingBonus.Value : 1f },
        { 107, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.AxesFlankingBonus.Value : 1f },
        { 108, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.BattleaxesFlankingBonus.Value : 1f },
        { 109, 1f },
        { 110, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.PickaxesFlankingBonus.Value : 1f },
        { 112, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.DualKnivesFlankingBonus.Value : 2f },
        { 113, ConfigSettings.EnableCustomFlankingBonus.Value ? ConfigSettings.GreatswordFlankingBonus.Value : 1f },
        { 114, 1f }
    };

    /// <summary>
    /// Only knives and dual knives have their own flanking angle; every other type uses
    /// DefaultFlankingAngle.
    /// </summary>
    private static readonly Dictionary<int, float> WeaponFlankingAngle = new()
    {
        { 102, ConfigSettings.KnivesFlankingAngle.Value },
        { 112, ConfigSettings.DualKnivesFlankingAngle.Value }
    };

    /// <summary>
    /// GetWeaponType tries these classifiers in order, and 100 means "not recognised". The vanilla
    /// checker comes first, so checkers added later only see items it leaves at 100.
    /// </summary>
    public static readonly List<Func<ItemDrop.ItemData, int>> WeaponTypeCheckers = new()
    {
        GetVanillaWeaponType
    };

    /// <summary>
    /// Combines the resolved weapon type and the numeric attack type, e.g. type 101 with attack
    /// type 0 gives "{CORE_101_0}". GetAttackCode's pattern only accepts a three-digit type and a
    /// one-digit attack type.
    /// </summary>
    public static string AttackToCode(Attack attack)
    {
        var weaponType = GetWeaponType(attack.m_weapon);
        var attackType = (int)attack.m_attackType;

        return $"{{CORE_{weaponType}_{attackType}}}";
    }

    public static string[] GetAttackCode(HitData hitData)
    {
        // Finds the first code in the hash's string form. Without a match the method returns null,
        // so callers must check before indexing.
        var match = Regex.Match(hitData.m_statusEffectHash.ToString(), "{CORE_[0-9][0-9][0-9]_[0-9]}");
        if (!match.Success)
            return null;

        // Trimming the braces from "{CORE_101_0}" and splitting on '_' gives ["CORE", "101", "0"].
        // Elements 1 and 2 are returned as the weapon type and attack type strings.
        var val = match.Value.Trim('{', '}').Split('_');

        return new[] { val[1], val[2] };
    }

    public static void RemoveAttackCode(ref HitData hitData, string weaponType, string attackType)
    {
        // Removes the exact code text from the hash's string form, then rehashes the rest with
        // GetStableHashCode and stores it. If the text is absent, Replace leaves the string as it
        // is, and it is still rehashed and stored.
        hitData.m_statusEffectHash =
            hitData.m_statusEffectHash.ToString().Replace("{CORE_" + weaponType + "_" + attackType + "}", "")
                .GetStableHashCode();
    }

    public static bool GetDamageTypes(ItemDrop.ItemData weapon, string attackAnimation,
        out HitData.DamageTypes damageTypes)
    {
        // True with the override when the item's type and the animation name match an
        // AttackDamageType entry. Otherwise false, and damageTypes keeps its default value.
        return AttackDamageType.TryGetValue(new(GetWeaponType(weapon), attackAnimation), out damageTypes);
    }

    public static float CalculateBackstabBonus(float backstabBonus, float skillFactor, bool isRanged = false)
    {
        var newBackstabBonus = backstabBonus;

        // (1 + skillFactor) * bonus / 2 runs from half the bonus at skill factor 0 to the full
        // bonus at 1. For example, bonus 3 with skill factor 0.5 gives 1.5 * 3 / 2 = 2.25.
        if (ConfigSettings.EnableSneakAttackScaling.Value == Toggle.On)
            newBackstabBonus = (1f + skillFactor) * backstabBonus / 2;

        // The ranged or melee config modifier applies whether or not skill scaling is on.
        newBackstabBonus *= isRanged
            ? ConfigSettings.RangeSneakAttackModifier.Value
            : ConfigSettings.MeleeSneakAttackModifier.Value;

        // Lower limit of 1: bonus 1 at skill factor 0 with modifier 1 gives 0.5, which is returned
        // as 1.
        return Mathf.Max(newBackstabBonus, 1);
    }

    /// <summary>
    /// Raw table value for display, e.g. 2.2 for a default sword, or 2 for a type with no entry.
    /// </summary>
    public static float GetTooltipCriticalBonus(ItemDrop.ItemData itemData)
    {
        return !WeaponCriticalBonuses.TryGetValue(GetWeaponType(itemData), out var result) ? 2f : result;
    }

    /// <summary>
    /// Returns half the table value, so 2.2 becomes 1.1 and 2 becomes 1; types with no entry also
    /// get 1. The int overload below does the same for an already resolved type.
    /// </summary>
    public static float GetCriticalBonus(ItemDrop.ItemData itemData)
    {
        return WeaponCriticalBonuses.TryGetValue(GetWeaponType(itemData), out var result) ? result / 2 : 1f;
    }

    public static float GetCriticalBonus(int weaponType)
    {
        return WeaponCriticalBonuses.TryGetValue(weaponType, out var result) ? result / 2 : 1f;
    }

    /// <summary>
    /// Table value, or 1.2 for types with no entry, such as 104, 111 and the unclassified 100. The
    /// int overload below behaves the same.
    /// </summary>
    public static float GetFlankingBonus(ItemDrop.ItemData itemData)
    {
        return !WeaponFlankingBonuses.TryGetValue(GetWeaponType(itemData), out var result) ? 1.2f : result;
    }

    public static float GetFlankingBonus(int weaponType)
    {
        return !WeaponFlankingBonuses.TryGetValue(weaponType, out var result) ? 1.2f : result;
    }

    /// <summary>
    /// Knives and dual knives use their stored angle. Other types read DefaultFlankingAngle from
    /// config on each call instead of caching it.
    /// </summary>
    public static float GetFlankingAngle(ItemDrop.ItemData itemData)
    {
        return !WeaponFlankingAngle.TryGetValue(GetWeaponType(itemData), out var result)
            ? ConfigSettings.DefaultFlankingAngle.Value
            : result;
    }

    public static float GetFlankingAngle(int weaponType)
    {
        return !WeaponFlankingAngle.TryGetValue(weaponType, out var result)
            ? ConfigSettings.DefaultFlankingAngle.Value
            : result;
    }

    /// <summary>
    /// 100 means unclassified and is returned for a null item or an empty checker list. The first
    /// checker that returns something other than 100 wins; if all return 100, the last result, 100,
    /// is kept.
    /// </summary>
    public static int GetWeaponType(ItemDrop.ItemData itemData)
    {
        var retVal = 100;

        if (itemData == null)
            return retVal;

        foreach (var checker in WeaponTypeCheckers)
        {
            retVal = checker(itemData);

            if (retVal != 100)
                break;
        }

        return retVal;
    }

    /// <summary>
    /// The first match wins, so order settles overlaps: a name containing both "_knife" and
    /// "_skoll" becomes 102, not 112. "_axe" does not match "_battleaxe" or "_pickaxe", because the
    /// letter before "axe" is not an underscore.
    /// </summary>
    private static int GetVanillaWeaponType(ItemDrop.ItemData itemData)
    {
        if (IsSword(itemData))
            return 101;
        if (IsKnife(itemData))
            return 102;
        if (IsClub(itemData))
            return 103;
        if (IsSledge(itemData))
            return 104;
        if (IsPolearm(itemData))
            return 105;
        if (IsSpear(itemData))
            return 106;
        if (IsAxe(itemData))
            return 107;
        if (IsBattleaxe(itemData))
            return 108;
        if (IsBow(itemData))
            return 109;
        if (IsPickaxe(itemData))
            return 110;
        if (IsTorch(itemData))
            return 111;
        if (IsDualKnives(itemData))
            return 112;
        if (IsGreatSword(itemData))
            return 113;
        if (IsCrossbow(itemData))
            return 114;

        return 100;
    }

    /// <summary>
    /// Each Is* check lowercases the shared name and looks for a fixed substring. The item must be
    /// non-null, and GetWeaponType checks this before any checker runs.
    /// </summary>
    public static bool IsSword(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_sword");
    }

    public static bool IsKnife(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_knife");
    }

    private static bool IsClub(ItemDrop.ItemData itemData)
    {
        // Either substring counts, so clubs and maces share type 103.
        return itemData.m_shared.m_name.ToLower().Contains("_club") ||
               itemData.m_shared.m_name.ToLower().Contains("_mace");
    }

    private static bool IsSledge(ItemDrop.ItemData itemData)
    {
        // "_stagbreaker" and "_sledge" both give type 104.
        return itemData.m_shared.m_name.ToLower().Contains("_stagbreaker") ||
               itemData.m_shared.m_name.ToLower().Contains("_sledge");
    }

    private static bool IsPolearm(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_atgeir");
    }

    private static bool IsSpear(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_spear");
    }

    private static bool IsAxe(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_axe");
    }

    public static bool IsBattleaxe(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_battleaxe");
    }

    private static bool IsBow(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_bow");
    }

    private static bool IsPickaxe(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_pickaxe");
    }

    private static bool IsTorch(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_torch");
    }

    public static bool IsDualKnives(ItemDrop.ItemData itemData)
    {
        // The "_skoll" substring picks out dual knives, type 112.
        return itemData.m_shared.m_name.ToLower().Contains("_skoll");
    }

    public static bool IsGreatSword(ItemDrop.ItemData itemData)
    {
        // The "_krom" substring picks out greatswords, type 113.
        return itemData.m_shared.m_name.ToLower().Contains("_krom");
    }

    private static bool IsCrossbow(ItemDrop.ItemData itemData)
    {
        return itemData.m_shared.m_name.ToLower().Contains("_crossbow");
    }
}
