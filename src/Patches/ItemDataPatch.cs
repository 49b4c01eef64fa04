/*
 * Rewrites weapon tooltips and reload time. The tooltip postfix finds the backstab line and
 * appends the skill-adjusted backstab value. It uses index as a cursor, so the critical and
 * flanking lines are inserted one after another right behind that line; a -1 index from the first
 * step stops both later steps. The reload prefix always skips the game's method and returns a
 * skill-scaled reload time.
 */
using HarmonyLib;
using static CombatOverhaulREwrite.Utils.ConfigSettings;
using static CombatOverhaulREwrite.Utils.WeaponUtils;

namespace CombatOverhaulREwrite.Patches;

[HarmonyPatch(typeof(ItemDrop.ItemData))]
internal class ItemDataPatch
{
    [HarmonyPatch(nameof(ItemDrop.ItemData.GetTooltip), typeof(ItemDrop.ItemData), typeof(int), typeof(bool), typeof(float))]
    [HarmonyPostfix]
    public static void GetToolTip_Postfix(ref string __result, ItemDrop.ItemData item, int qualityLevel, bool crafting)
    {
        if (!item.IsWeapon()) return;

        var index = -1;

        UpdateBackstabBonus(ref index, ref __result, item);
        UpdateCriticalBonus(ref index, ref __result, item);
        
        if (IsKnife(item) || IsDualKnives(item) || EnableCustomFlankingBonus.Value)
            UpdateFlankingBonus(ref index, ref __result, item);
    }

    private static void UpdateBackstabBonus(ref int index, ref string tooltip, ItemDrop.ItemData item)
    {
        var backstabBonusCurrent = $"$item_backstab: <color=orange>{item.m_shared.m_backstabBonus}x</color>";
        index = tooltip.IndexOf(backstabBonusCurrent);
        // Tooltips without this exact backstab text get no extra lines, because index stays at or
        // below -1.
        if (index <= -1) return;
        var player = Player.m_localPlayer;
        bool isRanged = item.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Bow;
        var backstabBonus = CalculateBackstabBonus(item.m_shared.m_backstabBonus,
            player.GetSkillFactor(Skills.SkillType.Sneak), isRanged);
        var backstabBonusNow =
            $"$item_backstab: <color=orange>{item.m_shared.m_backstabBonus}x</color> <color=yellow>({backstabBonus:#.##}x)</color>";

        tooltip = tooltip.Replace(backstabBonusCurrent, backstabBonusNow);
        // Replace changes every copy of the line, but index tracks the first one and now points
        // just past its new end.
        index += backstabBonusNow.Length;
    }

    private static void UpdateCriticalBonus(ref int index, ref string tooltip, ItemDrop.ItemData item)
    {
        if (index <= -1) return;
        var criticalBonus = GetTooltipCriticalBonus(item);
        var criticalBonusText = $"\n$core_critical: <color=orange>{criticalBonus}x</color>";
        tooltip = tooltip.Insert(index, criticalBonusText);
        index += criticalBonusText.Length;
    }

    private static void UpdateFlankingBonus(ref int index, ref string tooltip, ItemDrop.ItemData item)
    {
        var flankingBonus = GetFlankingBonus(item);
        // A bonus of exactly 1 adds no line.
        if (index <= -1 || flankingBonus == 1f) return;
        var flankingBonusText = $"\n$core_flanking: <color=orange>{flankingBonus}x</color>";
        tooltip = tooltip.Insert(index, flankingBonusText);
        index += flankingBonusText.Length;
    }

    [HarmonyPatch(nameof(ItemDrop.ItemData.GetWeaponLoadingTime))]
    [HarmonyPrefix]
    public static bool GetWeaponLoadingTime_Prefix(ItemDrop.ItemData __instance, ref float __result)
    {
        var player = Player.m_localPlayer;
        var currentWeapon = player.GetCurrentWeapon();

        if (__instance.m_shared.m_attack.m_requiresReload)
        {
            float skillFactor = player.GetSkillFactor(__instance.m_shared.m_skillType);
            float reloadTime = __instance.m_shared.m_attack.m_reloadTime;
            // Crossbow
            if (currentWeapon != null && currentWeapon.m_shared.m_skillType == Skills.SkillType.Crossbows) 
                {
                    reloadTime -= BaseReloadSpeed.Value;
                }

            // Example: a 3 s reload with BaseReloadSpeed 1, skill factor 0.5 and multiplier 2
            // gives 2 / 2 = 1 s.
            var reloadSpeed = reloadTime / (1f + skillFactor * ReloadSpeedSkillFactorMultiplier.Value);
            // A non-positive time falls back to 1, the same value returned for weapons that need
            // no reload.
            if (reloadSpeed <= 0f)
            {
                __result = 1f;
                return false;
            }

            __result = reloadSpeed;
            return false;
        }

        __result = 1f;
        return false;
    }
}
