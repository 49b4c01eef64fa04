/*
 * Tunes stamina and movement for the player. The RPC_UseStamina prefix computes a time from the
 * stamina shortfall and passes it through Harmony's __state to the postfix. When negative stamina
 * is On, the postfix adds that time to the regen delay, and the HaveStamina transpiler works in
 * the same mode. The other patches swap a regen constant, slow jogging while drawing, and force
 * camera-facing rotation.
 */
using System.Collections.Generic;
using System.Reflection.Emit;
using CombatOverhaulREwrite.Utils;
using HarmonyLib;
using UnityEngine;
using static CombatOverhaulREwrite.Utils.ConfigSettings;

namespace CombatOverhaulREwrite.Patches;

[HarmonyPatch(typeof(Player))]
internal class PlayerPatch
{
    [HarmonyPrefix]
    [HarmonyPatch(nameof(Player.RPC_UseStamina))]
    public static void RpcUseStamina_Prefix(Player __instance, long sender, float v, ref float __state)
    {
        float fullStaminaDepletionTime = 0f;

        if (v > __instance.m_stamina)
        {
            // The shortfall is divided by regen with the sign flipped: stamina 10, cost 30 and
            // regen 5 give 4. The Min then keeps the smaller of that value and -MinimumStamina /
            // regen.
            fullStaminaDepletionTime = (__instance.m_stamina - v) / __instance.m_staminaRegen * -1;
            fullStaminaDepletionTime = Mathf.Min(MinimumStamina.Value / __instance.m_staminaRegen * -1, fullStaminaDepletionTime);
        }
        
        __state = fullStaminaDepletionTime;
    }
    
    [HarmonyPostfix]
    [HarmonyPatch(nameof(Player.RPC_UseStamina))]
    public static void RpcUseStamina_Postfix(Player __instance, ref float __state)
    {
        if (EnableNegativeStamina.Value == Toggle.On)
        {
            __instance.m_staminaRegenTimer += __state;
        }
    }

    [HarmonyTranspiler]
    [HarmonyPatch(nameof(Player.HaveStamina))]
    private static IEnumerable<CodeInstruction> HaveStaminaTranspiler(IEnumerable<CodeInstruction> instructions)
    {
        var list = new List<CodeInstruction>(instructions);
        var index = 0;

        if (EnableNegativeStamina.Value != Toggle.On)
        {
            // The toggle is read when the patch is applied, so switching it later does not change
            // the patched method.
            return list;
        }
        
        for (var i = list.Count - 1; i >= 0; i--)
        {
            // The search runs from the end, so only the last Ldarg_1 (the first declared
            // parameter) becomes the constant 0.
            if (list[i].opcode != OpCodes.Ldarg_1) continue;
            index = i;
            break;
        }

        list[index] = new CodeInstruction(OpCodes.Ldc_R4, 0f);
        return list;
    }

    [HarmonyTranspiler]
    [HarmonyPatch(nameof(Player.UpdateStats), typeof(float))]
    private static IEnumerable<CodeInstruction> UpdateStatsTranspiler(IEnumerable<CodeInstruction> instructions)
    {
        foreach (var instruction in instructions)
        {
            // Each 0.8f literal in UpdateStats takes the config value read at patch time.
            if (instruction.Is(OpCodes.Ldc_R4, 0.8f))
            {
                instruction.operand = BlockingStaminaRegenModifier.Value;
            }
        }

        return instructions;
    }

    [HarmonyPostfix]
    [HarmonyPatch(nameof(Player.GetJogSpeedFactor))]
    public static void GetJogSpeedFactor_Postfix(Player __instance, ref float __result)
    {
        __result *= __instance.m_attackDrawTime > 0.0f ? BowsMovementSpeedModifier.Value : 1f;
    }

    [HarmonyPatch(nameof(Player.AlwaysRotateCamera))]
    [HarmonyPrefix]
    public static bool AlwaysRotateCamera_Prefix(Player __instance, ref bool __result)
    {
        if (EnableCameraCharacterRotation.Value != Toggle.On) return true;

        // The original method decides whenever no real weapon is held, or while running or
        // emoting.
        if (__instance.GetCurrentWeapon() == null || 
            __instance.GetCurrentWeapon() == __instance.m_unarmedWeapon.m_itemData ||
            __instance.IsRunning() || __instance.InEmote())
            return true;

        __result = true;
        return false;
    }
}
