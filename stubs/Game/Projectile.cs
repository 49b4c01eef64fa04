// Stand-in for the game's projectiles, with the game's renderer-side helpers (damage numbers and
// effects, which show nothing here) and its stable string hash.
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Character m_owner;
    public HitData.DamageTypes m_damage;
    public float m_aoe;
    public float m_backstabBonus = 1f;

    /// <summary>
    /// An area projectile damages everything round the hit point; any other one damages what it hit.
    /// </summary>
    public void OnHit(Collider collider, Vector3 hitPoint, bool water)
    {
        bool hitCharacter = false;
        bool didDamage = false;
        if (m_aoe > 0f)
        {
            DoAOE(hitPoint, ref hitCharacter, ref didDamage);
            return;
        }

        IDestructible destructible = collider ? FindHitObject(collider).GetComponent<IDestructible>() : null;
        if (destructible != null && IsValidTarget(destructible)) destructible.Damage(CreateHit(hitPoint));
    }

    public void DoAOE(Vector3 hitPoint, ref bool hitCharacter, ref bool didDamage)
    {
        foreach (var collider in Physics.OverlapSphere(hitPoint, m_aoe))
        {
            var destructible = FindHitObject(collider).GetComponent<IDestructible>();
            if (destructible == null || !IsValidTarget(destructible)) continue;
            destructible.Damage(CreateHit(hitPoint));
            hitCharacter |= destructible is Character;
            didDamage = true;
        }
    }

    public bool IsValidTarget(IDestructible destructible) => !ReferenceEquals(destructible, m_owner);

    public static GameObject FindHitObject(Collider collider) => collider.gameObject;

    private HitData CreateHit(Vector3 point) => new()
    {
        m_damage = m_damage, m_point = point, m_backstabBonus = m_backstabBonus, m_attacker = m_owner
    };
}

public class DamageText
{
    public enum TextType
    {
        Normal,
        Blocked
    }

    public static DamageText instance = new();

    public void ShowText(TextType type, Vector3 pos, float dmg)
    {
    }
}

public class EffectList
{
    public void Create(Vector3 basePos, Quaternion baseRot, Transform baseParent = null)
    {
    }
}

public static class StringExtensionMethods
{
    /// <summary>
    /// FNV-1a over the string's characters: the same text gives the same hash on every run.
    /// </summary>
    public static int GetStableHashCode(this string str)
    {
        unchecked
        {
            int hash = (int)2166136261;
            foreach (char c in str) hash = (hash ^ c) * 16777619;
            return hash;
        }
    }
}
