/*
 * Runs before a projectile's own hit handling without replacing it. Area projectiles fired by the
 * local player also apply their area effect at every point along the camera's view line. A hit on
 * an unaware character by a player's backstab-capable projectile raises that player's Sneak skill.
 */
using HarmonyLib;
using UnityEngine;

namespace CombatOverhaulREwrite.Patches;

[HarmonyPatch(typeof(Projectile))]
internal class ProjectilePatch
{
    private static Camera? _camera;

    [HarmonyPatch(nameof(Projectile.OnHit))]
    [HarmonyPrefix]
    public static void OnHit_Prefix(Projectile __instance, Collider? collider, Vector3 hitPoint, bool water)
    {
        // Unity's null check also treats a destroyed camera as null, so the camera is fetched
        // again.
        if (_camera == null)
        {
            _camera = Camera.main;
        }
        
        GameObject? gameObject = collider ? Projectile.FindHitObject(collider) : null;
        IDestructible? destructible = gameObject ? gameObject.GetComponent<IDestructible>() : null;
        bool raiseSkills = false;
        bool didWork = false;

        if (__instance.m_aoe > 0)
        {
            // Only the local player's own shots follow the view line; any other shot adds nothing.
            if (!_camera || !Player.m_localPlayer || __instance.m_owner != Player.m_localPlayer) return;
            Transform t = _camera.transform;
            Vector3 forward = t.forward;
            float distance = Vector3.Distance(t.position, Player.m_localPlayer.transform.position);
            // The ray starts ahead of the camera by the camera-to-player distance, so it begins
            // about level with the player and runs 50 units; DoAOE runs once for each collider
            // hit.
            foreach (RaycastHit hit in Physics.RaycastAll(_camera.transform.position + forward * distance, forward, 50f))
            {
                __instance.DoAOE(hit.point, ref didWork, ref raiseSkills);
            }
        }
        else if (destructible is not null)
        {
            if (!__instance.IsValidTarget(destructible))
            {
                return;
            }
            raiseSkills = true;
        }
        
        // For area shots, raiseSkills comes from DoAOE through its ref parameter.
        Character? character = destructible as Character;
        if (character &&
            __instance.m_owner != null &&
            raiseSkills &&
            __instance.m_owner.IsPlayer() &&
            __instance.m_backstabBonus > 1f &&
            character.m_baseAI != null &&
            !character.m_baseAI.IsAlerted() &&
            Time.time - character.m_backstabTime > 300f)
        {
            __instance.m_owner.RaiseSkill(Skills.SkillType.Sneak, 3f);
        }
    }
}
