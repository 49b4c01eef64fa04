// Stand-in for the game's creatures and players: a hit reaches RPC_Damage, goes to BlockAttack while
// blocking, then through the armour step, and is taken from health; stamina, skills and stagger are
// plain fields and counters that the host sets and reads.
using System.Collections.Generic;
using UnityEngine;

public interface IDestructible
{
    void Damage(HitData hit);
}

public class Character : MonoBehaviour, IDestructible
{
    public float m_health = 100f;
    public float m_armor;
    public bool m_blocking;
    public bool m_running;
    public bool m_inAttack;
    public bool m_staggering;
    public bool m_staggerWhenBlocked;
    public float m_staggerDamage;
    public float m_staggerTimer;
    public float m_backstabTime = -99999f;
    public BaseAI m_baseAI;
    public EffectList m_backstabHitEffects = new();

    public void Damage(HitData hit) => RPC_Damage(0L, hit);

    public void RPC_Damage(long sender, HitData hit)
    {
        if (IsBlocking() && hit.m_blockable) BlockAttack(hit, hit.m_attacker);
        float damage = hit.GetTotalDamage();
        if (damage <= 0f) return;
        hit.ApplyModifier(HitData.DamageTypes.ApplyArmor(damage, m_armor) / damage);
        damage = hit.GetTotalDamage();
        m_health -= damage;
        // Stagger damage only piles up here and is never compared with a threshold, whereas the
        // game staggers a character once it passes one.
        m_staggerDamage += damage;
        m_staggerTimer = 0f;
    }

    public virtual bool BlockAttack(HitData hit, Character attacker) => false;

    /// <summary>
    /// Accumulated stagger damage resets once no damage has come for 3 seconds.
    /// </summary>
    public void UpdateStagger(float dt)
    {
        m_staggerTimer += dt;
        if (m_staggerTimer > 3f) m_staggerDamage = 0f;
    }

    public void Stagger(Vector3 forceDirection) => m_staggering = true;

    public bool IsStaggering() => m_staggering;
    public bool IsBlocking() => m_blocking;
    public bool IsRunning() => m_running;
    public bool InAttack() => m_inAttack;

    public virtual bool IsPlayer() => false;
    public virtual bool HaveStamina(float amount = 0f) => true;
    public virtual void UseStamina(float stamina) { }
    public virtual float GetSkillFactor(Skills.SkillType skill) => 0f;
    public virtual void RaiseSkill(Skills.SkillType skill, float value) { }
}

public class Humanoid : Character
{
    public float m_blockStaminaDrain = 10f;
    public float m_blockTimer = -1f;
    public float m_attackDrawTime;
    public ItemDrop m_unarmedWeapon;
    public ItemDrop.ItemData m_rightItem;
    public ItemDrop.ItemData m_leftItem;
    public EffectList m_perfectBlockEffect = new();

    public ItemDrop.ItemData GetCurrentWeapon() => m_rightItem ?? m_unarmedWeapon?.m_itemData;

    public ItemDrop.ItemData GetCurrentBlocker() => m_leftItem ?? GetCurrentWeapon();

    /// <summary>
    /// This stub always charges the full m_blockStaminaDrain and only scales the hit down by block
    /// power. The game's version also multiplies block power by m_timedBlockBonus shortly after the
    /// block starts, staggers the holder when the block fails and raises the Blocking skill.
    /// </summary>
    public override bool BlockAttack(HitData hit, Character attacker)
    {
        var blocker = GetCurrentBlocker();
        if (blocker == null || Vector3.Dot(hit.m_dir, transform.forward) > 0f) return false;
        UseStamina(m_blockStaminaDrain);
        hit.BlockDamage(blocker.GetBlockPower(GetSkillFactor(Skills.SkillType.Blocking)));
        return true;
    }

    public float GetAttackDrawPercentage()
    {
        var weapon = GetCurrentWeapon();
        if (weapon == null || weapon.m_shared.m_attack.m_drawDurationMin <= 0f || m_attackDrawTime <= 0f) return 0f;
        return Mathf.Clamp01(m_attackDrawTime / weapon.m_shared.m_attack.m_drawDurationMin);
    }
}

public class Player : Humanoid
{
    public static Player m_localPlayer;

    public float m_stamina = 100f;
    public float m_maxStamina = 100f;
    public float m_staminaRegen = 5f;
    public float m_staminaRegenDelay = 1f;
    public float m_staminaRegenTimer;
    public float m_equipmentMovementModifier;
    public bool m_inEmote;
    public Skills m_skills = new();

    public override bool IsPlayer() => true;

    public override bool HaveStamina(float amount = 0f) => m_stamina > amount;

    public override void UseStamina(float v) => RPC_UseStamina(0L, v);

    public void RPC_UseStamina(long sender, float v)
    {
        m_stamina = Mathf.Max(0f, m_stamina - v);
        m_staminaRegenTimer = m_staminaRegenDelay;
    }

    /// <summary>
    /// Stamina regenerates once the regen delay has run out, at 0.8 of its rate while blocking.
    /// </summary>
    public void UpdateStats(float dt)
    {
        m_staminaRegenTimer -= dt;
        if (m_staminaRegenTimer > 0f) return;
        float regen = m_staminaRegen;
        if (IsBlocking()) regen *= 0.8f;
        m_stamina = Mathf.Min(m_maxStamina, m_stamina + regen * dt);
    }

    public float GetJogSpeedFactor() => 1f + m_equipmentMovementModifier;

    public bool AlwaysRotateCamera() => InAttack() || m_attackDrawTime > 0f;

    public bool InEmote() => m_inEmote;

    public override float GetSkillFactor(Skills.SkillType skill) => m_skills.GetSkillFactor(skill);

    public override void RaiseSkill(Skills.SkillType skill, float value) => m_skills.RaiseSkill(skill, value);
}

public class BaseAI : MonoBehaviour
{
    public bool m_alerted;

    public bool IsAlerted() => m_alerted;
}

public class Skills
{
    public enum SkillType
    {
        None,
        Blocking,
        Bows,
        Crossbows,
        Sneak
    }

    public class Skill
    {
        public float m_level;
        public float m_accumulator;
    }

    public readonly Dictionary<SkillType, Skill> m_skillData = new();

    public Skill GetSkill(SkillType skillType)
    {
        if (!m_skillData.TryGetValue(skillType, out var skill)) m_skillData[skillType] = skill = new Skill();
        return skill;
    }

    public float GetSkillFactor(SkillType skillType) => GetSkill(skillType).m_level / 100f;

    public void RaiseSkill(SkillType skillType, float factor) => GetSkill(skillType).m_accumulator += factor;
}
