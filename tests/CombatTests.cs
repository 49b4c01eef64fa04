/*
 * xUnit tests that drive the combat rules through the stub creatures. Each test builds a player or
 * character through Host, lands a hit or spends stamina, and checks health, stamina, durability,
 * skill gain, push force or stagger against worked numbers. Blocker and Hit set up a shield holder
 * who is blocking and a blockable slash. One test flips a static config entry and restores it in
 * finally, because every test shares that value.
 */
using CombatOverhaulREwrite.Utils;
using UnityEngine;
using Xunit;

namespace CombatOverhaulREwrite.Tests;

public class CombatTests
{
    /// <summary>
    /// Opposite the default transform forward (0,0,1), so a hit moving along it meets the blocker's
    /// front with a dot product of -1.
    /// </summary>
    private static readonly Vector3 FromFront = new(0f, 0f, -1f);

    /// <summary>
    /// The shield goes in the left hand, so GetCurrentBlocker returns it; m_useDurability is set so
    /// that durability loss can be measured.
    /// </summary>
    private static Player Blocker(float blockPower, float movementModifier = 0f, float timedBlockBonus = 1f)
    {
        var player = Host.Spawn<Player>();
        var shield = Host.Item("$item_shield_wood", ItemDrop.ItemData.ItemType.Shield).m_itemData;
        shield.m_shared.m_blockPower = blockPower;
        shield.m_shared.m_movementModifier = movementModifier;
        shield.m_shared.m_timedBlockBonus = timedBlockBonus;
        shield.m_shared.m_useDurability = true;
        player.m_leftItem = shield;
        player.m_blocking = true;
        return player;
    }

    private static HitData Hit(float slash, Vector3 direction, Character attacker = null) => new()
    {
        m_damage = { m_slash = slash }, m_dir = direction, m_blockable = true, m_pushForce = 10f, m_attacker = attacker
    };

    [Fact]
    public void Block_FromBehindTheShield_IsReportedBlockedButKeepsFullDamageAndCostsNoStamina()
    {
        var blocker = Blocker(60f);

        // Reversed, the direction has a dot product of +1 with forward, so the stub's own
        // BlockAttack would report false; the test expects true, yet the full 30 damage must still
        // land (100 - 30 = 70).
        Assert.True(blocker.BlockAttack(Hit(30f, -FromFront), null));
        blocker.Damage(Hit(30f, -FromFront));

        Assert.Equal(70f, blocker.m_health, 3);
        Assert.Equal(100f, blocker.m_stamina);
    }

    [Fact]
    public void Block_RoundShieldBelowBlockPower_TakesTheDamageAndPaysInProportion()
    {
        var blocker = Blocker(60f);
        var hit = Hit(30f, FromFront);

        blocker.Damage(hit);

        Assert.Equal(100f, blocker.m_health);
        // The hit of 30 uses half of the power of 60, so stamina pays half of the drain of 10: 100
        // - 5 = 95.
        Assert.Equal(95f, blocker.m_stamina);
        Assert.Equal(99.5f, blocker.m_leftItem.m_durability);
        Assert.Equal(1f, blocker.m_skills.GetSkill(Skills.SkillType.Blocking).m_accumulator);
        Assert.Equal(2.5f, hit.m_pushForce);
    }

    [Fact]
    public void Parry_WithinTheWindow_MultipliesBlockPowerAndStaggersTheAttacker()
    {
        var blocker = Blocker(20f, timedBlockBonus: 2f);
        var attacker = Host.Spawn<Character>(new Vector3(0f, 0f, 2f));
        attacker.m_staggerWhenBlocked = true;
        // Inside the parry window, power 20 × 2 = 40 covers all 30 damage. At 0.2 s the power
        // stays at 20, so 10 gets through (health 90) and the attacker is not staggered.
        blocker.m_blockTimer = 0.05f;

        blocker.Damage(Hit(30f, FromFront, attacker));

        Assert.Equal(100f, blocker.m_health);
        Assert.Equal(2f, blocker.m_skills.GetSkill(Skills.SkillType.Blocking).m_accumulator);
        Assert.True(attacker.IsStaggering());

        var late = Blocker(20f, timedBlockBonus: 2f);
        var otherAttacker = Host.Spawn<Character>(new Vector3(0f, 0f, 2f));
        otherAttacker.m_staggerWhenBlocked = true;
        late.m_blockTimer = 0.2f;

        late.Damage(Hit(30f, FromFront, otherAttacker));

        Assert.Equal(90f, late.m_health, 3);
        Assert.False(otherAttacker.IsStaggering());
    }

    [Fact]
    public void TowerShield_CoversAWiderArcAndBlocksPastItsPowerForStamina()
    {
        // Unit length (0.84 + 0.16 = 1), striking the front at an angle: the dot product with
        // forward is -0.4.
        var fromTheSide = new Vector3(0.9165f, 0f, -0.4f);
        var tower = Blocker(20f, movementModifier: -0.1f);
        var round = Blocker(20f);

        tower.Damage(Hit(50f, fromTheSide));
        round.Damage(Hit(50f, fromTheSide));

        Assert.Equal(100f, tower.m_health);
        // The tower shield pays 0.6 of the drain of 10, plus the 30 damage beyond its power of 20,
        // leaving 64; the round shield misses this angle and takes all 50.
        Assert.Equal(100f - 10f * 0.6f - (50f - 20f), tower.m_stamina, 3);
        Assert.Equal(50f, round.m_health, 3);
    }

    [Fact]
    public void RoundShield_FailingToAbsorbTheHit_StaggersItsHolderOnlyWithBlockingAlteration()
    {
        var blocker = Blocker(20f);
        blocker.Damage(Hit(50f, FromFront));
        Assert.False(blocker.IsStaggering());

        ConfigSettings.EnableShieldAlteration.Value = Toggle.On;
        try
        {
            var altered = Blocker(20f);
            altered.Damage(Hit(50f, FromFront));
            Assert.True(altered.IsStaggering());
        }
        finally
        {
            // Restored in finally because the config entry is static and would otherwise change
            // the tests that run after this one.
            ConfigSettings.EnableShieldAlteration.Value = Toggle.Off;
        }
    }

    [Fact]
    public void Armor_UsesTheNewFormula()
    {
        var character = Host.Spawn<Character>();
        character.m_armor = 50f;

        character.Damage(new HitData { m_damage = { m_slash = 100f } });

        // The stub's own ApplyArmor would leave 100 × 100 / 150 ≈ 66.7 damage and health near
        // 33.3; 50 shows that another formula is in use.
        Assert.Equal(50f, character.m_health, 3);
    }

    [Fact]
    public void NegativeStamina_AllowsTheActionAndDelaysRegenByTheShortfallUpToTheMinimum()
    {
        var player = Host.Spawn<Player>();
        player.m_stamina = 10f;

        Assert.True(player.HaveStamina(30f));
        player.UseStamina(30f);
        Assert.Equal(0f, player.m_stamina);
        // The shortfall is 30 - 10 = 20, which adds 4 s to the delay; the shortfall of 390 below
        // is capped at 10 s extra, and with no shortfall only the plain delay is set.
        Assert.Equal(player.m_staminaRegenDelay + 4f, player.m_staminaRegenTimer, 3);

        player.m_stamina = 10f;
        player.UseStamina(400f);
        Assert.Equal(player.m_staminaRegenDelay + 10f, player.m_staminaRegenTimer, 3);

        player.m_stamina = 10f;
        player.UseStamina(5f);
        Assert.Equal(player.m_staminaRegenDelay, player.m_staminaRegenTimer);
    }

    [Fact]
    public void StaminaRegen_WhileBlocking_RunsAtTheConfiguredRate()
    {
        var player = Host.Spawn<Player>();
        player.m_stamina = 50f;
        player.m_blocking = true;

        player.UpdateStats(1f);

        // The stub alone would give 50 + 5 × 0.8 = 54 after one second; 51 means one point a
        // second at the rate the tests configure.
        Assert.Equal(51f, player.m_stamina, 3);
    }
}
