/*
 * Replaces the game's shield block logic and its weapon draw progress. BlockAttack_Prefix strips
 * any attack code from the hit and rejects hits outside the shield arc. It then scales block power
 * for parries, and spends stamina, reduces damage, staggers, wears durability and pushes back, in
 * that order. GetAttackDrawPercentage_Prefix computes draw progress from a skill-scaled minimum
 * duration. Both prefixes always skip the original method.
 */
using CombatOverhaulREwrite.Utils;
using HarmonyLib;
using UnityEngine;
using static CombatOverhaulREwrite.Utils.ConfigSettings;
using static CombatOverhaulREwrite.Utils.WeaponUtils;

namespace CombatOverhaulREwrite.Patches;

[HarmonyPatch(typeof(Humanoid))]
internal class HumanoidPatch
{
    [HarmonyPrefix]
    [HarmonyPatch(nameof(Humanoid.BlockAttack))]
    public static bool BlockAttack_Prefix(Humanoid __instance, HitData hit, Character attacker, ref bool __result)
    {
        Attack.AttackType attackType = Attack.AttackType.Horizontal;
        Logging.LogInfo("SE: " + hit.m_statusEffectHash);
        // Without a code the attack counts as Horizontal; a failed parse leaves 0 in
        // attackCodeInt.
        if (GetAttackCode(hit) is {} attackCode)
        {
            RemoveAttackCode(ref hit, attackCode[0], attackCode[1]);
            int.TryParse(attackCode[1], out int attackCodeInt);
            attackType = (Attack.AttackType)attackCodeInt;
        }

        var itemData = __instance.GetCurrentBlocker();
        if (itemData is null)
        {
            __result = false;
            return false;
        }

        float shieldProtectionArc = ShieldProtectionArc.Value;

        // Tower shields are told apart from other shields only by a movement penalty below -0.05.
        bool isTowerShield = itemData.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Shield &&
                  itemData.m_shared.m_movementModifier < -0.05f;

        if (isTowerShield)
        {
            shieldProtectionArc = TowerShieldProtectionArc.Value;
        }

        // With an arc of 0.5 the threshold is -0.5: a head-on hit (dot -1) goes on through the
        // block steps, while one from the side (dot 0) ends here with __result true and the hit
        // left unchanged.
        if (Vector3.Dot(hit.m_dir, __instance.transform.forward) > -shieldProtectionArc)
        {
            __result = true;
            return false;
        }

        // A parry needs a shield whose timed-block bonus is above 1, and a block timer that is
        // running (not -1) and still under the window.
        bool isParry = itemData.m_shared.m_timedBlockBonus > 1 && __instance.m_blockTimer != -1 &&
                       __instance.m_blockTimer < ParryTimeWindow.Value;

        bool canParry = true;

        float blockSkillFactor = __instance.GetSkillFactor(Skills.SkillType.Blocking);
        float blockPower = itemData.GetBlockPower(blockSkillFactor);
        
        // Parry bonus
        if (isParry)
        {
            blockPower *= itemData.m_shared.m_timedBlockBonus;
            // Parried hits of other attack types still gain the block power, but canParry false
            // changes the stagger and deflection handling below.
            canParry = attackType is Attack.AttackType.Horizontal or Attack.AttackType.Vertical;
        }
        
        float totalBlockableDamage = hit.GetTotalBlockableDamage();
        float totalBlockedDamage = Mathf.Min(totalBlockableDamage, blockPower);
        // Example: 30 blockable damage against 60 block power blocks 30 and gives modifier 0.5,
        // which then scales stamina drain, durability loss and pushback.
        float modifier = Mathf.Clamp01(totalBlockedDamage / blockPower);

        float staminaUse = __instance.m_blockStaminaDrain * modifier;
        if (isTowerShield)
        {
            staminaUse *= 0.6f;
        }

        __instance.UseStamina(staminaUse);
        bool haveStamina = __instance.HaveStamina();
        bool blockedAttack = haveStamina && blockPower >= totalBlockableDamage;
        // An overwhelmed tower shield still blocks everything but pays the excess in stamina
        // below; for example, 80 blockable damage against 60 power costs another 20.
        bool towerShieldStaminaDepletion = isTowerShield && blockPower <= totalBlockableDamage;

        if (haveStamina)
        {
            hit.m_statusEffectHash = 0;
            // Tower shields block all blockable damage; other shields block only up to their block
            // power.
            if (isTowerShield)
            {
                hit.BlockDamage(totalBlockableDamage);
                DamageText.instance.ShowText(DamageText.TextType.Blocked,
                    hit.m_point + Vector3.up * 0.5f, totalBlockableDamage);
            }
            else
            {
                hit.BlockDamage(totalBlockedDamage);
                DamageText.instance.ShowText(DamageText.TextType.Blocked,
                    hit.m_point + Vector3.up * 0.5f, totalBlockedDamage);
            }
        }

        if (towerShieldStaminaDepletion)
        {
            staminaUse = totalBlockableDamage - blockPower;
            __instance.UseStamina(staminaUse);
            haveStamina = __instance.HaveStamina();
        }

        // The defender staggers when out of stamina, or when a non-tower shield fell short of the
        // damage, but only with shield alteration On.
        if (!haveStamina || !blockedAttack && !isTowerShield)
        {
            if (EnableShieldAlteration.Value == Toggle.On) __instance.Stagger(hit.m_dir);
        }

        // Durability loss
        if (itemData.m_shared.m_useDurability)
        {
            float durabilityLoss = itemData.m_shared.m_durabilityDrain * modifier;
            itemData.m_durability -= durabilityLoss;
        }

        // Shield skill raise
        __instance.RaiseSkill(Skills.SkillType.Blocking, isParry ? 2f : 1f);

        // Set block effect
        itemData.m_shared.m_blockEffect.Create(hit.m_point, Quaternion.identity);

        if (attacker && isParry && blockedAttack)
        {
            __instance.m_perfectBlockEffect.Create(hit.m_point, Quaternion.identity);
            // Stagger
            if (attacker.m_staggerWhenBlocked && (canParry || EnableRemoteParry.Value == Toggle.On))
            {
                attacker.Stagger(-hit.m_dir);
            }
        }

        if (blockedAttack)
        {
            // The multiplier is at most 0.5 and a tower shield halves it: modifier 0.5 leaves 0.25
            // of the push force, or 0.125 with a tower shield.
            var pushbackMultiplier = Mathf.Clamp01(modifier * 0.5f);
            if (isTowerShield) pushbackMultiplier *= 0.5f;
            // Force push back
            hit.m_pushForce *= pushbackMultiplier;
            if (attacker && isParry)
            {
                HitData hitData = new HitData();
                // Horizontal and vertical parries deflect with zero force; other parried types
                // push the attacker back by the rest of the deflection force, aimed flat from
                // defender to attacker.
                hitData.m_pushForce = itemData.GetDeflectionForce() * (1f - pushbackMultiplier) * (canParry ? 0f : 1f);
                hitData.m_dir = attacker.transform.position - __instance.transform.position;
                hitData.m_dir.y = 0f;
                hitData.m_dir.Normalize();
                attacker.Damage(hitData);
            }
        }

        __result = true;
        return false;
    }

    [HarmonyPrefix]
    [HarmonyPatch(nameof(Humanoid.GetAttackDrawPercentage))]
    public static bool GetAttackDrawPercentage_Prefix(Humanoid __instance, ref float __result)
    {
        ItemDrop.ItemData currentWeapon = __instance.GetCurrentWeapon();

        if (currentWeapon != null && currentWeapon.m_shared.m_attack.m_drawDurationMin > 0f &&
            __instance.m_attackDrawTime > 0f)
        {
            float skillFactor = __instance.GetSkillFactor(currentWeapon.m_shared.m_skillType);
            float minimumDrawDuration = currentWeapon.m_shared.m_attack.m_drawDurationMin;
            // Bow
            if (currentWeapon.m_shared.m_skillType == Skills.SkillType.Bows)
            {
                minimumDrawDuration -= BaseDrawSpeed.Value;
            }

            // Example: a bow with a 2 s minimum, BaseDrawSpeed 0.5, skill factor 0.5 and
            // multiplier 1 gives 1.5 / 1.5 = 1 s, so 0.5 s of drawing reports 0.5.
            var drawSpeed =
                minimumDrawDuration / (1f + (skillFactor * DrawSpeedSkillFactorMultiplier.Value));
            // A base reduction that wipes out the whole duration gives a full draw at once.
            if (drawSpeed <= 0)
            {
                __result = 1f;
                return false;
            }

            __result = Mathf.Clamp01(__instance.m_attackDrawTime / drawSpeed);
            return false;
        }

        // Weapons with no draw, or with no draw in progress, report 0.
        __result = 0f;
        return false;
    }
}
