/*
 * When the toggle is On, armor reduction uses this curve and skips the game's own formula.
 */
using CombatOverhaulREwrite.Utils;
using HarmonyLib;
using UnityEngine;
using static CombatOverhaulREwrite.Utils.ConfigSettings;

namespace CombatOverhaulREwrite.Patches;

[HarmonyPatch(typeof(HitData.DamageTypes))]
internal class DamageTypesPatch
{
    [HarmonyPatch(nameof(HitData.DamageTypes.ApplyArmor), typeof(float), typeof(float))]
    [HarmonyPrefix]
    public static bool ApplyArmor_Prefix(ref float __result, float dmg, float ac)
    {
        if (EnableNewArmorFormula.Value != Toggle.On) return true;
        // With ac 0 the damage passes unchanged; dmg 100 against ac 50 gives 5000 / 100 = 50.
        __result = 0.5f * Mathf.Pow(dmg, 2) / (ac + 0.5f * dmg);
        return false;
    }
}
