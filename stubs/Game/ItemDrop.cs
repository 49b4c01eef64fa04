// Stand-in for the game's items and item database: an item's shared data, its attacks, the stats
// the host reads from them, and the tooltip text with its backstab line.
using System.Collections.Generic;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new();

    public class ItemData
    {
        public enum ItemType
        {
            None,
            OneHandedWeapon,
            TwoHandedWeapon,
            Bow,
            Shield,
            Torch
        }

        public SharedData m_shared = new();
        public float m_durability = 100f;

        public bool IsWeapon() => m_shared.m_itemType is ItemType.OneHandedWeapon or ItemType.TwoHandedWeapon
            or ItemType.Bow or ItemType.Torch;

        public float GetBlockPower(float skillFactor) => m_shared.m_blockPower * (1f + skillFactor);

        public float GetDeflectionForce() => m_shared.m_deflectionForce;

        public float GetWeaponLoadingTime() => m_shared.m_attack.m_requiresReload ? m_shared.m_attack.m_reloadTime : 1f;

        /// <summary>
        /// Ignores quality, crafting and world level and gives only the description and backstab
        /// line, unlike the game's tooltip, which lists the item's stats.
        /// </summary>
        public static string GetTooltip(ItemData item, int qualityLevel, bool crafting, float worldLevel)
        {
            return $"{item.m_shared.m_description}\n$item_backstab: <color=orange>{item.m_shared.m_backstabBonus}x</color>";
        }

        public class SharedData
        {
            public string m_name = "";
            public string m_description = "";
            public ItemType m_itemType;
            public Skills.SkillType m_skillType;
            public Attack m_attack = new();
            public Attack m_secondaryAttack = new();
            public float m_movementModifier;
            public float m_backstabBonus = 1f;
            public float m_blockPower;
            public float m_timedBlockBonus = 1f;
            public float m_deflectionForce;
            public bool m_useDurability;
            public float m_durabilityDrain = 1f;
            public EffectList m_blockEffect = new();
        }
    }
}

public class Attack
{
    public enum AttackType
    {
        Horizontal,
        Vertical,
        Projectile,
        Area,
        TriggerProjectile
    }

    public AttackType m_attackType;
    public string m_attackAnimation = "";
    public float m_speedFactorRotation = 1f;
    public float m_staggerMultiplier = 1f;
    public float m_damageMultiplier = 1f;
    public bool m_requiresReload;
    public float m_reloadTime;
    public float m_drawDurationMin;
    public ItemDrop.ItemData m_weapon;
}

public class ObjectDB : MonoBehaviour
{
    public List<GameObject> m_items = new();
    public Dictionary<int, GameObject> m_itemByHash = new();

    public void UpdateItemHashes()
    {
        m_itemByHash.Clear();
        foreach (var item in m_items) m_itemByHash[item.name.GetStableHashCode()] = item;
    }
}
