/*
 * Exercises the plugin's handling of Projectile.OnHit on game objects made by Host: an area hit
 * that also reaches a creature on the camera's view line when the player owns the projectile, and
 * sneak skill gain only from hits on creatures that aren't alerted.
 */
using UnityEngine;
using Xunit;

namespace CombatOverhaulREwrite.Tests;

public class ProjectileTests
{
    /// <summary>
    /// Gives the creature a collider so OnHit can be handed one, and a BaseAI whose alerted flag
    /// marks it as aware or unaware.
    /// </summary>
    private static Character Creature(Vector3 position, bool alerted = false)
    {
        var creature = Host.Spawn<Character>(position);
        creature.gameObject.AddComponent<Collider>();
        creature.m_baseAI = creature.gameObject.AddComponent<BaseAI>();
        creature.m_baseAI.m_alerted = alerted;
        return creature;
    }

    [Fact]
    public void AreaProjectile_AlsoHitsWhatLiesOnTheCameraViewLine()
    {
        var player = Host.Spawn<Player>();
        // A camera at (0, 2, -5) looking along +z puts the creature at (0, 2, 10) directly on its
        // view line.
        Camera.main.transform.position = new Vector3(0f, 2f, -5f);
        Camera.main.transform.forward = Vector3.forward;
        var creature = Creature(new Vector3(0f, 2f, 10f));
        var projectile = player.gameObject.AddComponent<Projectile>();
        projectile.m_owner = player;
        projectile.m_aoe = 1f;
        projectile.m_damage.m_fire = 10f;

        // The impact point (40, 0, 0) is far from the creature, so only the view-line rule can
        // reach it; the expected result is 10 fire damage taken, leaving 90.
        projectile.OnHit(null, new Vector3(40f, 0f, 0f), false);

        Assert.Equal(90f, creature.m_health, 3);

        // With a creature as owner the second hit must not reach along the view line, so health is
        // expected to stay at 90.
        projectile.m_owner = Creature(new Vector3(0f, 0f, -30f));
        projectile.OnHit(null, new Vector3(60f, 0f, 0f), false);

        Assert.Equal(90f, creature.m_health, 3);
    }

    [Fact]
    public void PlayerProjectile_RaisesSneakOnlyOnAnUnawareCreature()
    {
        var player = Host.Spawn<Player>();
        var projectile = player.gameObject.AddComponent<Projectile>();
        projectile.m_owner = player;
        projectile.m_backstabBonus = 3f;
        var unaware = Creature(new Vector3(-40f, 0f, 0f));
        var alerted = Creature(new Vector3(-50f, 0f, 0f), alerted: true);

        projectile.OnHit(unaware.gameObject.GetComponent<Collider>(), unaware.transform.position, false);
        projectile.OnHit(alerted.gameObject.GetComponent<Collider>(), alerted.transform.position, false);

        // Only the hit on the unaware creature is expected to add the backstab bonus of 3 to the
        // sneak accumulator.
        Assert.Equal(3f, player.m_skills.GetSkill(Skills.SkillType.Sneak).m_accumulator);
    }
}
