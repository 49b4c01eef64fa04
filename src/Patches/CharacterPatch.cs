/*
 * Adjusts incoming damage and stagger timing on characters. The transpiler swaps a fixed
 * stagger-timer constant for a config value. The RPC_Damage prefix reads the weapon and attack
 * codes carried by a hit and applies at most one bonus: a critical multiplier on a staggered
 * target, else a flanking multiplier for hits from behind, else a counter bonus to pierce damage
 * on a target that is mid-attack.
 */
using System.Collections.Generic;
using System.Reflection.Emit;
using HarmonyLib;
using UnityEngine;
using static CombatOverhaulREwrite.Utils.WeaponUtils;
using static CombatOverhaulREwrite.Utils.ConfigSettings;

namespace CombatOverhaulREwrite.Patches;

[HarmonyPatch(typeof(Character))]
internal class CharacterPatch
{
    [HarmonyPatch(nameof(Character.UpdateStagger))]
    [HarmonyTranspiler]
    private static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
    {
        foreach (CodeInstruction instruction in instructions)
        {
            // Each 3f literal in UpdateStagger takes the config value read at patch time, so later
            // config changes are not seen until the method is patched again.
            if (instruction.Is(OpCodes.Ldc_R4, 3f))
            {
                instruction.operand = StaggerResetTimer.Value;
            }
        }

        return instructions;
    }

    [HarmonyPatch(nameof(Character.RPC_Damage))]
    [HarmonyPrefix]
    public static void RpcDamage_Prefix(Character __instance, ref HitData hit)
    {
        if (GetAttackCode(hit) is not {} attackCode ||
            !int.TryParse(attackCode[0], out int weaponCode) ||
            !int.TryParse(attackCode[1], out int attackCodeInt)) return;
        
        // When the target is blocking a blockable hit, the code stays on the hit for
        // BlockAttack_Prefix, which reads and removes it; in every other case it is stripped here.
        if (!__instance.IsBlocking() || !hit.m_blockable) RemoveAttackCode(ref hit, attackCode[0], attackCode[1]);
        
        Attack.AttackType attackType = (Attack.AttackType)attackCodeInt;
        if (__instance.IsStaggering())
        {
            hit.ApplyModifier(GetCriticalBonus(weaponCode));
            return;
        }

        if (attackType is not (Attack.AttackType.Projectile or Attack.AttackType.TriggerProjectile or Attack.AttackType.Area) &&
            (weaponCode == 102 || weaponCode == 112 ||
            EnableCustomFlankingBonus.Value))
        {
            // This is the reverse of the unaware-target test in ProjectilePatch, so flanking
            // counts only where that sneak condition fails.
            if (hit.m_backstabBonus <= 1f || __instance.m_baseAI == null || __instance.m_baseAI.IsAlerted() ||
                Time.time - __instance.m_backstabTime <= 300f)
            {
                // A dot near 1 means the hit travels along the target's facing, striking its back;
                // with an angle value of 0.5, hits within about 60 degrees of straight behind
                // qualify.
                if (Vector3.Dot(hit.m_dir, __instance.transform.forward) >
                    GetFlankingAngle(weaponCode))
                {
                    float flankingBonus = GetFlankingBonus(weaponCode);
                    // A bonus of 1 or less ends the prefix, so the counter bonus below is skipped
                    // as well.
                    if (flankingBonus <= 1) return;
                    hit.ApplyModifier(flankingBonus);
                    __instance.m_backstabHitEffects.Create(hit.m_point, Quaternion.identity,
                        __instance.transform);
                    return;
                }
            }
        }

        if (__instance.InAttack() && hit.m_damage.m_pierce > 0f)
        {
            hit.m_damage.m_pierce *= CounterDamageBonus.Value;
            __instance.m_backstabHitEffects.Create(hit.m_point, Quaternion.identity, __instance.transform);
        }
    }
}
