// Stand-in for the game's hit: its damage by type, where it lands and from where, and the game's
// armour step.
using UnityEngine;

public class HitData
{
    public DamageTypes m_damage;
    public Vector3 m_point;
    public Vector3 m_dir;
    public float m_pushForce;
    public float m_backstabBonus = 1f;
    public bool m_blockable;
    public int m_statusEffectHash;
    public Character m_attacker;

    public float GetTotalDamage() => m_damage.GetTotalBlockableDamage() + m_damage.m_chop + m_damage.m_pickaxe;

    public float GetTotalBlockableDamage() => m_damage.GetTotalBlockableDamage();

    public void ApplyModifier(float multiplier)
    {
        m_damage.ModifyBlockable(multiplier);
        m_damage.m_chop *= multiplier;
        m_damage.m_pickaxe *= multiplier;
    }

    /// <summary>
    /// Takes up to the given amount off the blockable damage, spread over its types.
    /// </summary>
    public void BlockDamage(float damage)
    {
        float total = GetTotalBlockableDamage();
        if (total > 0f) m_damage.ModifyBlockable(Mathf.Max(0f, total - damage) / total);
    }

    public struct DamageTypes
    {
        public float m_blunt;
        public float m_slash;
        public float m_pierce;
        public float m_chop;
        public float m_pickaxe;
        public float m_fire;
        public float m_frost;
        public float m_lightning;
        public float m_poison;
        public float m_spirit;

        public float GetTotalBlockableDamage() =>
            m_blunt + m_slash + m_pierce + m_fire + m_frost + m_lightning + m_poison + m_spirit;

        public void ModifyBlockable(float multiplier)
        {
            m_blunt *= multiplier;
            m_slash *= multiplier;
            m_pierce *= multiplier;
            m_fire *= multiplier;
            m_frost *= multiplier;
            m_lightning *= multiplier;
            m_poison *= multiplier;
            m_spirit *= multiplier;
        }

        /// <summary>
        /// Damage left after armour: each point of armour takes a smaller share.
        /// </summary>
        public static float ApplyArmor(float dmg, float ac) => dmg * 100f / (100f + ac);
    }
}
