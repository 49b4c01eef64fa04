/*
 * Declares the mod's combat tuning options as static BepInEx ConfigEntry fields and registers them
 * all in one pass. Each field starts as null! and gets its value only when Init runs. Init passes
 * a section name, key text, default value and ConfigDescription to Plugin._Instance.config<T> and
 * stores the entry that comes back. Other code then reads the shared entries' Value. Most float
 * options carry an AcceptableValueRange, which BepInEx uses to clamp values, and many also carry a
 * ConfigurationManagerAttributes tag for settings UIs. Init must run once Plugin._Instance is set
 * and before any field is read.
 */
using System;
using BepInEx.Configuration;
using JetBrains.Annotations;

namespace CombatOverhaulREwrite.Utils; 

/// <summary>
/// Holds global state: the entries are public static fields, so every reader shares one instance
/// per option. Writing a field replaces that option for all callers.
/// </summary>
public static class ConfigSettings {
    /// <summary>
    /// Every field below starts as null! only to satisfy nullable analysis. Touching .Value on any
    /// of them before Init has assigned it throws NullReferenceException.
    /// </summary>
    public static ConfigEntry<Toggle> EnableNegativeStamina = null!;
    /// <summary>
    /// A float entry bounded to -100..0 in Init. A configured -150 is clamped to -100, and 0 gives
    /// the listed vanilla behaviour of no negative stamina.
    /// </summary>
    public static ConfigEntry<float> MinimumStamina = null!;
    /// <summary>
    /// Toggle-typed entries like this one hold Toggle.On / Toggle.Off rather than bool, so readers
    /// compare against those members.
    /// </summary>
    public static ConfigEntry<Toggle> EnableCameraCharacterRotation = null!;

    /// <summary>
    /// Shares its encoding with KnivesFlankingAngle, DualKnivesFlankingAngle and the shield arcs.
    /// The value is the cosine of half the arc, so 0.5 means 2 × acos(0.5) = 120°.
    /// </summary>
    public static ConfigEntry<float> DefaultFlankingAngle = null!;
    public static ConfigEntry<Toggle> EnableNewArmorFormula = null!;
    /// <summary>
    /// This entry and the next are plain bool, unlike the neighbouring Toggle switches, so code
    /// reading them gets true/false directly.
    /// </summary>
    public static ConfigEntry<bool> EnableCustomFlankingBonus = null!;
    public static ConfigEntry<bool> EnableCustomCriticalBonus = null!;
    /// <summary>
    /// Registered with a 3..5 range. The listed vanilla value 3 is the lowest value the entry
    /// accepts.
    /// </summary>
    public static ConfigEntry<float> StaggerResetTimer = null!;
    /// <summary>
    /// Range 1..1.4. At 1, the listed vanilla value, no extra counter damage is described.
    /// </summary>
    public static ConfigEntry<float> CounterDamageBonus = null!;

    /// <summary>
    /// The ranged-weapon group: bow entries first, then the crossbow entries registered under the
    /// "07- Crossbows" section.
    /// </summary>
    public static ConfigEntry<float> BowsMovementSpeedModifier = null!;
    public static ConfigEntry<float> DrawSpeedSkillFactorMultiplier = null!;
    /// <summary>
    /// Described as seconds subtracted from the base draw time. The default 0 matches the listed
    /// vanilla value, and the range allows up to 2.
    /// </summary>
    public static ConfigEntry<float> BaseDrawSpeed = null!;
    public static ConfigEntry<float> BowsCriticalBonus = null!;
    public static ConfigEntry<float> BowsStaggerBonus = null!;
    /// <summary>
    /// Crossbow counterpart of DrawSpeedSkillFactorMultiplier, but its registered range starts at 0
    /// rather than 1.
    /// </summary>
    public static ConfigEntry<float> ReloadSpeedSkillFactorMultiplier = null!;
    public static ConfigEntry<float> BaseReloadSpeed = null!;
    public static ConfigEntry<float> CrossbowsCriticalBonus = null!;
    public static ConfigEntry<float> CrossbowsStaggerBonus = null!;
    /// <summary>
    /// Melee weapons repeat one pattern: a regular and a special attack rotation multiplier, a
    /// critical bonus, a flanking bonus, and regular and special stagger bonuses. Not every weapon
    /// defines every member.
    /// </summary>
    public static ConfigEntry<float> SwordsAttackRotationModifier = null!;
    public static ConfigEntry<float> SwordsSpecialAttackRotationModifier = null!;
    public static ConfigEntry<float> SwordsCriticalBonus = null!;
    public static ConfigEntry<float> SwordsFlankingBonus = null!;
    public static ConfigEntry<float> SwordsStaggerBonus = null!;
    public static ConfigEntry<float> SwordsSpecialStaggerBonus = null!;
    /// <summary>
    /// The only per-weapon special damage multiplier here, limited to 1..3 with default 2.5.
    /// </summary>
    public static ConfigEntry<float> SwordsSpecialDamage = null!;
    public static ConfigEntry<float> KnivesAttackRotationModifier = null!;
    public static ConfigEntry<float> KnivesSpecialAttackRotationModifier = null!;
    public static ConfigEntry<float> KnivesCriticalBonus = null!;
    public static ConfigEntry<float> KnivesFlankingBonus = null!;
    /// <summary>
    /// Knives and dual knives get their own flanking arc. DefaultFlankingAngle covers the other
    /// weapons, as its description says.
    /// </summary>
    public static ConfigEntry<float> KnivesFlankingAngle = null!;
    public static ConfigEntry<float> KnivesStaggerBonus = null!;
    public static ConfigEntry<float> KnivesSpecialStaggerBonus = null!;
    public static ConfigEntry<float> DualKnivesAttackRotationModifier = null!;
    public static ConfigEntry<float> DualKnivesSpecialAttackRotationModifier = null!;
    public static ConfigEntry<float> DualKnivesCriticalBonus = null!;
    public static ConfigEntry<float> DualKnivesFlankingBonus = null!;
    public static ConfigEntry<float> DualKnivesFlankingAngle = null!;
    public static ConfigEntry<float> DualKnivesStaggerBonus = null!;
    public static ConfigEntry<float> DualKnivesSpecialStaggerBonus = null!;
    public static ConfigEntry<float> ClubsAttackRotationModifier = null!;
    public static ConfigEntry<float> ClubsSpecialAttackRotationModifier = null!;
    public static ConfigEntry<float> ClubsCriticalBonus = null!;
    public static ConfigEntry<float> ClubsFlankingBonus = null!;
    public static ConfigEntry<float> ClubsStaggerBonus = null!;
    public static ConfigEntry<float> ClubsSpecialStaggerBonus = null!;
    public static ConfigEntry<float> SledgehammerAttackRotationModifier = null!;
    public static ConfigEntry<float> SledgehammerCriticalBonus = null!;
    public static ConfigEntry<float> SledgehammerStaggerBonus = null!;
    public static ConfigEntry<float> PolearmsAttackRotationModifier = null!;
    public static ConfigEntry<float> PolearmsSpecialAttackRotationModifier = null!;
    public static ConfigEntry<float> PolearmsCriticalBonus = null!;
    public static ConfigEntry<float> PolearmsFlankingBonus = null!;
    public static ConfigEntry<float> PolearmsStaggerBonus = null!;
    public static ConfigEntry<float> PolearmsSpecialStaggerBonus = null!;
    public static ConfigEntry<float> SpearsAttackRotationModifier = null!;
    public static ConfigEntry<float> SpearsSpecialAttackRotationModifier = null!;
    public static ConfigEntry<float> SpearsCriticalBonus = null!;
    public static ConfigEntry<float> SpearsFlankingBonus = null!;
    public static ConfigEntry<float> SpearsStaggerBonus = null!;
    public static ConfigEntry<float> SpearsSpecialStaggerBonus = null!;
    /// <summary>
    /// Parry window length in seconds, limited to 0..1.
    /// </summary>
    public static ConfigEntry<float> ParryTimeWindow = null!;
    /// <summary>
    /// One of the few multipliers whose range goes below zero (-1..1).
    /// </summary>
    public static ConfigEntry<float> BlockingStaminaRegenModifier = null!;
    public static ConfigEntry<Toggle> EnableRemoteParry = null!;
    /// <summary>
    /// Both shield arcs use the same cosine-of-half-arc encoding as the flanking angles. 0.259
    /// gives 2 × acos(0.259) ≈ 150°.
    /// </summary>
    public static ConfigEntry<float> ShieldProtectionArc = null!;
    public static ConfigEntry<float> TowerShieldProtectionArc = null!;
    public static ConfigEntry<float> AxesAttackRotationModifier = null!;
    public static ConfigEntry<float> AxesCriticalBonus = null!;
    public static ConfigEntry<float> AxesFlankingBonus = null!;
    public static ConfigEntry<float> AxesStaggerBonus = null!;
    /// <summary>
    /// Battleaxes and Greatsword have parallel sets: an attack chaining Toggle, a negative movement
    /// speed modifier, rotation modifiers, and critical, flanking and stagger bonuses.
    /// </summary>
    public static ConfigEntry<Toggle> EnableBattleaxesAttackChaining = null!;
    /// <summary>
    /// Unlike BowsMovementSpeedModifier (0..1), this one is bounded to -1..0 and described as a
    /// modifier, not a multiplier.
    /// </summary>
    public static ConfigEntry<float> BattleaxesMovementSpeedModifier = null!;
    public static ConfigEntry<float> BattleaxesAttackRotationModifier = null!;
    public static ConfigEntry<float> BattleaxesSpecialAttackRotationModifier = null!;
    public static ConfigEntry<float> BattleaxesCriticalBonus = null!;
    public static ConfigEntry<float> BattleaxesFlankingBonus = null!;
    public static ConfigEntry<float> BattleaxesStaggerBonus = null!;
    public static ConfigEntry<float> BattleaxesSpecialStaggerBonus = null!;
    public static ConfigEntry<float> PickaxesAttackRotationModifier = null!;
    public static ConfigEntry<float> PickaxesCriticalBonus = null!;
    public static ConfigEntry<float> PickaxesFlankingBonus = null!;
    public static ConfigEntry<float> PickaxesStaggerBonus = null!;
    /// <summary>
    /// Sneak entries: one Toggle for the scaling and separate melee and ranged multipliers. Per
    /// their descriptions, 0 turns the bonus off.
    /// </summary>
    public static ConfigEntry<Toggle> EnableSneakAttackScaling = null!;
    public static ConfigEntry<float> MeleeSneakAttackModifier = null!;
    public static ConfigEntry<float> RangeSneakAttackModifier = null!;
    public static ConfigEntry<Toggle> EnableGreatswordAttackChaining = null!;
    public static ConfigEntry<float> GreatswordMovementSpeedModifier = null!;
    public static ConfigEntry<float> GreatswordAttackRotationModifier = null!;
    public static ConfigEntry<float> GreatswordSpecialAttackRotationModifier = null!;
    public static ConfigEntry<float> GreatswordCriticalBonus = null!;
    public static ConfigEntry<float> GreatswordFlankingBonus = null!;
    public static ConfigEntry<float> GreatswordStaggerBonus = null!;
    public static ConfigEntry<float> GreatswordSpecialStaggerBonus = null!;
    /// <summary>
    /// Declared last but registered in the General section right after CounterDamageBonus. It
    /// defaults to Toggle.Off.
    /// </summary>
    public static ConfigEntry<Toggle> EnableShieldAlteration = null!;

    /// <summary>
    /// Section names carry two-digit prefixes so that an ordinal string sort groups them in
    /// numbered order, for example "02- General" before "03- Axes". Each entry reuses these
    /// constants, so all entries of a section share exactly one string.
    /// </summary>
    private const string GeneralSection = "02- General";
    private const string BowsSection = "05- Bows";
    private const string SwordsSection = "17- Swords";
    private const string KnivesSection = "10- Knives";
    private const string ClubsSection = "06- Clubs";
    private const string SledgehammerSection = "14- Sledgehammer";
    private const string PolearmsSection = "12- Polearms";
    private const string SpearsSection = "16- Spears";
    private const string ShieldsSection = "13- Shields";
    private const string AxesSection = "03- Axes";
    private const string BattleaxesSection = "04- Battleaxes";
    private const string PickaxesSection = "11- Pickaxes";
    private const string SneakSection = "15- Sneak";
    private const string DualKnivesSection = "08- DualKnives";
    private const string CrossbowsSection = "07- Crossbows";
    private const string GreatswordSection = "09- Greatsword";

    /// <summary>
    /// Registers every option in a fixed sequence and writes each returned entry into its static
    /// field. It uses Plugin._Instance for every call, so that instance must already exist or the
    /// first call throws NullReferenceException. The key strings are passed verbatim as entry
    /// names. Editing a key's text changes which stored entry it refers to, even when the field
    /// name stays the same.
    /// </summary>
    public static void Init() {
        // The first of the General-section entries. Each call combines the section constant, a
        // human-readable key, the default value and a multi-line description.
        EnableNegativeStamina =
            Plugin._Instance.config<Toggle>(GeneralSection, "Enable Negative Stamina", Toggle.On,
                new ConfigDescription(
                    "Enable negative stamina values - this option is here mostly for compatibillity reasons\n" +
                    "Vanilla: false\n" +
                    "Recommended: true"));

        // The AcceptableValueRange is the second ConfigDescription argument, and BepInEx clamps
        // the entry's value to it.
        MinimumStamina = Plugin._Instance.config<float>(GeneralSection, "Minimum Stamina", -50f,
            new ConfigDescription(
                "Cap on player's negative stamina\n" +
                "Vanilla: 0\n" +
                "Recommended: -50",
                new AcceptableValueRange<float>(-100f, 0f)));

        // Toggle entries take no AcceptableValueRange, so their descriptions hold only text.
        EnableCameraCharacterRotation = Plugin._Instance.config<Toggle>(GeneralSection,
            "Enable Camera Character Rotation",
            Toggle.On,
            new ConfigDescription(
                "Enable the feature allowing for rotating the character with camera while wielding a weapon\n" +
                "Vanilla: false\n" +
                "Recommended: true"));

        // The extra ConfigurationManagerAttributes object is passed as a description tag with
        // ShowRangeAsPercent = false. A settings UI reading that tag can then show 0..1 as raw
        // numbers, such as 0.707, instead of percentages.
        DefaultFlankingAngle = Plugin._Instance.config<float>(GeneralSection, "Flanking Angle", 0.5f,
            new ConfigDescription(
                "Arc behind the enemy that the player should be positioned in to apply the flanking bonus when attacking with any weapon except knife\n" +
                "Vanilla: 0\n" +
                "Recommended: 0 = 180°, 0.259 = 150°, 0.5 = 120°, 0.707 = 90°, 0.866 = 60°, 0.966 = 30°, 1 = 0°",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Another General Toggle, defaulting to On, with only a text description.
        EnableNewArmorFormula = Plugin._Instance.config<Toggle>(GeneralSection,
            "Enable New Armor Formula", Toggle.On,
            new ConfigDescription(
                "Enable new armour formula (linear damage reduction / damage taken)\n" +
                "Vanilla: false\n" +
                "Recommended: true"));

        // Registered with config<bool>, so the stored value is true/false rather than a Toggle
        // member. Defaults to false.
        EnableCustomFlankingBonus = Plugin._Instance.config<bool>(GeneralSection,
            "Enable Custom Flanking Bonus", false,
            new ConfigDescription(
                "Enable custom flanking bonus values for all weapons, configurable below\n" +
                "Vanilla: false\n" +
                "Recommended: false"));

        // Bool twin of the flanking switch, also defaulting to false.
        EnableCustomCriticalBonus = Plugin._Instance.config<bool>(GeneralSection,
            "Enable Custom Critical Bonus", false,
            new ConfigDescription(
                "Enable custom critical damage multiplier bonuses for all weapons, configurable below\n" +
                "Vanilla: false\n" +
                "Recommended: false"));

        // The range 3..5 keeps the reset delay between three and five seconds, so a stored 2 would
        // be clamped to 3.
        StaggerResetTimer = Plugin._Instance.config<float>(GeneralSection, "Stagger Reset Timer", 4f,
            new ConfigDescription(
                "Time after which accumulated stagger damage resets on enemies or the player\n" +
                "Vanilla: 3\n" +
                "Recommended: 4",
                new AcceptableValueRange<float>(3f, 5f)));

        // Range 1..1.4. The default 1.2 lies in the middle, and a stored 1.5 is clamped to 1.4.
        CounterDamageBonus = Plugin._Instance.config<float>(GeneralSection, "Counter Damage Bonus", 1.2f,
            new ConfigDescription(
                "Damage bonus applied when striking an enemy during their attack animation with a piercing weapon\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.2",
                new AcceptableValueRange<float>(1f, 1.4f)));
        
        // This Toggle lives in the General section under key "Enable Blocking Alteration" and
        // defaults to Off. Its description states the behaviour but lists no vanilla or
        // recommended value.
        EnableShieldAlteration = Plugin._Instance.config<Toggle>(GeneralSection, "Enable Blocking Alteration", Toggle.Off,
            new ConfigDescription(
                "If On, you can only block an attack using tower shields.\n" +
                "If you block an attack using round shield or any weapon\n" +
                "And your block is lower than the attack you'll get staggered"));

        // The first Bows-section entry. Its 0..1 range with the non-percent tag means 0.5 displays
        // as 0.5, not 50%.
        BowsMovementSpeedModifier = Plugin._Instance.config<float>(BowsSection,
            "Movement Speed Modifier", 0.5f,
            new ConfigDescription(
                "Movement speed multiplier applied while drawing the bow\n" +
                "Vanilla: 1\n" +
                "Recommended: 0.75, 0.5, 0.25",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Range 1..10, so the multiplier can never shrink the described draw speed scaling below
        // its base factor.
        DrawSpeedSkillFactorMultiplier = Plugin._Instance.config<float>(BowsSection,
            "Draw Speed Skill Factor Multiplier", 1f,
            new ConfigDescription(
                "Multiplier applied to bow's draw speed scaling\n" +
                "Recommended: 1, 1.5, 2.33",
                new AcceptableValueRange<float>(1f, 10f)));

        // No attributes tag is passed, so only the 0..2 range limits the entry.
        BaseDrawSpeed = Plugin._Instance.config<float>(BowsSection, "Base Draw Speed", 0f,
            new ConfigDescription(
                "Subtrahend, in seconds, applied to base draw speed time\n" +
                "Vanilla: 0\n" +
                "Recommended: 0, 0.5, 1",
                new AcceptableValueRange<float>(0f, 2f)));

        // Critical bonuses use the range 1..3 for each weapon. The default here is 2, equal to the
        // listed vanilla value.
        BowsCriticalBonus = Plugin._Instance.config<float>(BowsSection, "Critical Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies with a bow\n" +
                "Vanilla: 2\n" +
                "Recommended: 1.4",
                new AcceptableValueRange<float>(1f, 3f)));

        // Stagger bonuses described as a "part of the attack damage" use 0..1 here. 0.3 means 30%
        // of the damage counts toward stagger by that description.
        BowsStaggerBonus = Plugin._Instance.config<float>(BowsSection, "Stagger Bonus", 0.3f,
            new ConfigDescription(
                "Part of the bow's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 0.3",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // The Swords section starts here. Its rotation multipliers are bounded to 0..1 and carry
        // the non-percent tag.
        SwordsAttackRotationModifier = Plugin._Instance.config<float>(SwordsSection,
            "Attack Rotation Modifier", 0.4f,
            new ConfigDescription(
                "Multiplier for turn speed during swords' regular attack\n" +
                "Vanilla: 0.3\n" +
                "Recommended: 0.4",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        SwordsSpecialAttackRotationModifier = Plugin._Instance.config<float>(SwordsSection,
            "Special Attack Rotation Modifier", 0.3f,
            new ConfigDescription(
                "Multiplier for turn speed during swords' special attack\n" +
                "Vanilla: 0\n" +
                "Recommended: 0.3",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Sword critical bonus defaults to 2.2, within the shared 1..3 range.
        SwordsCriticalBonus = Plugin._Instance.config<float>(SwordsSection, "Critical Bonus", 2.2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a sword\n" +
                "Vanilla: 2\n" +
                "Recommended: 2.2",
                new AcceptableValueRange<float>(1f, 3f)));

        // Flanking bonuses are bounded to 1..10, so 1 is the smallest value and matches the listed
        // vanilla.
        SwordsFlankingBonus = Plugin._Instance.config<float>(SwordsSection, "Flanking Bonus", 1f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a sword\n" +
                "Vanilla: 1\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(1f, 10f)));

        SwordsStaggerBonus = Plugin._Instance.config<float>(SwordsSection, "Stagger Bonus", 0.7f,
            new ConfigDescription(
                "Part of the sword's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 0.7",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Sword special stagger uses the same 0..1 range and default as the regular stagger bonus
        // above.
        SwordsSpecialStaggerBonus = Plugin._Instance.config<float>(SwordsSection,
            "Special Stagger Bonus", 0.7f,
            new ConfigDescription(
                "Part of the sword's special attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 0.7",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // A one-line ConfigDescription. The concatenated string is identical in form to the
        // multi-line ones, just written on a single line.
        SwordsSpecialDamage = Plugin._Instance.config<float>(SwordsSection, "Special Damage", 2.5f,
            new ConfigDescription("Damage multiplier for sword's special attack\n" + "Vanilla: 3\n" + "Recommended: 2.5",
                new AcceptableValueRange<float>(1f, 3f)));

        // Knife rotation multiplier range is 0..5, wider than the 0..1 used for sword and club
        // rotation. No non-percent tag is attached.
        KnivesAttackRotationModifier = Plugin._Instance.config<float>(KnivesSection,
            "Attack Rotation Modifier", 2f,
            new ConfigDescription(
                "Multiplier for turn speed during knives' regular attack\n" +
                "Vanilla: 1\n" +
                "Recommended: 2",
                new AcceptableValueRange<float>(0f, 5f)));

        KnivesSpecialAttackRotationModifier = Plugin._Instance.config<float>(KnivesSection,
            "Special Attack Rotation Modifier", 0.3f,
            new ConfigDescription(
                "Multiplier for turn speed during knives' special attack\n" +
                "Vanilla: 0\n" +
                "Recommended: 0.3",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Default 3 sits on the upper bound of 1..3, so the knife critical bonus can only be
        // lowered from its default.
        KnivesCriticalBonus = Plugin._Instance.config<float>(KnivesSection, "Critical Bonus", 3f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a knife\n" +
                "Vanilla: 2\n" +
                "Recommended: 3",
                new AcceptableValueRange<float>(1f, 3f)));

        KnivesFlankingBonus = Plugin._Instance.config<float>(KnivesSection, "Flanking Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a knife\n" +
                "Vanilla: 1\n" +
                "Recommended: 2",
                new AcceptableValueRange<float>(1f, 10f)));

        // Knife-specific arc with the same encoding as DefaultFlankingAngle. The default 0.5 again
        // means a 120° arc behind the enemy.
        KnivesFlankingAngle = Plugin._Instance.config<float>(KnivesSection, "Flanking Angle", 0.5f,
            new ConfigDescription(
                "Arc behind the enemy that the player should be positioned in to apply the flanking bonus when attacking with a knife\n" +
                "Vanilla: 0\n" +
                "Recommended: 0 = 180°, 0.259 = 150°, 0.5 = 120°, 0.707 = 90°, 0.866 = 60°, 0.966 = 30°, 1 = 0°",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Knife stagger defaults to 1, the top of its 0..1 range.
        KnivesStaggerBonus = Plugin._Instance.config<float>(KnivesSection, "Stagger Bonus", 1f,
            new ConfigDescription(
                "Part of the knife's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        KnivesSpecialStaggerBonus = Plugin._Instance.config<float>(KnivesSection, "Special Stagger Bonus", 1f,
            new ConfigDescription(
                "Part of the knife's special attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Clubs section. Its rotation entries mirror the sword ones, with defaults 0.4 and 0.3.
        ClubsAttackRotationModifier = Plugin._Instance.config<float>(ClubsSection,
            "Attack Rotation Modifier", 0.4f,
            new ConfigDescription(
                "Multiplier for turn speed during clubs' regular attack\n" +
                "Vanilla: 0.3\n" +
                "Recommended: 0.4",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        ClubsSpecialAttackRotationModifier = Plugin._Instance.config<float>(ClubsSection,
            "Special Attack Rotation Modifier", 0.3f,
            new ConfigDescription(
                "Multiplier for turn speed during clubs' special attack\n" +
                "Vanilla: 0\n" +
                "Recommended: 0.3",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Default 2 equals the listed vanilla value, while the description recommends 1.4. The
        // entry still starts at 2 until changed.
        ClubsCriticalBonus = Plugin._Instance.config<float>(ClubsSection, "Critical Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a club\n" +
                "Vanilla: 2\n" +
                "Recommended: 1.4",
                new AcceptableValueRange<float>(1f, 3f)));

        ClubsFlankingBonus = Plugin._Instance.config<float>(ClubsSection, "Flanking Bonus", 1.2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a club\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.2",
                new AcceptableValueRange<float>(1f, 10f)));

        ClubsStaggerBonus = Plugin._Instance.config<float>(ClubsSection, "Stagger Bonus", 1f,
            new ConfigDescription(
                "Part of the club's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Range 0..2 and no non-percent tag. Values above 1 are allowed here, unlike the regular
        // club stagger bonus.
        ClubsSpecialStaggerBonus = Plugin._Instance.config<float>(ClubsSection, "Special Stagger Bonus", 1f,
            new ConfigDescription(
                "Part of the club's special attack damage that counts towards staggering enemies\n" +
                "Vanilla: 2\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 2f)));

        // Sledgehammer section. It registers three entries: rotation, critical bonus and stagger
        // bonus.
        SledgehammerAttackRotationModifier = Plugin._Instance.config<float>(SledgehammerSection,
            "Attack Rotation Modifier", 0.3f,
            new ConfigDescription(
                "Multiplier for turn speed during sledgehammers' regular attack\n" +
                "Vanilla: 0\n" +
                "Recommended: 0.3",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // The key text "Crtitical Bonus" is passed as written and is the name under which this
        // entry is stored.
        SledgehammerCriticalBonus = Plugin._Instance.config<float>(SledgehammerSection, "Crtitical Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a sledgehammer\n" +
                "Vanilla: 2\n" +
                "Recommended: 1.4",
                new AcceptableValueRange<float>(1f, 3f)));

        // Range 0..2 with default 1.6, so sledgehammer stagger may count more than the full damage
        // by its own description.
        SledgehammerStaggerBonus = Plugin._Instance.config<float>(SledgehammerSection, "Stagger Bonus", 1.6f,
            new ConfigDescription(
                "Part of the sledge's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 2\n" +
                "Recommended: 1.6",
                new AcceptableValueRange<float>(0f, 2f)));

        // The key text "Attack Rotatino Modifier" is used as written. The field name differs from
        // it, so searches by key must use this exact spelling.
        PolearmsAttackRotationModifier = Plugin._Instance.config<float>(PolearmsSection,
            "Attack Rotatino Modifier", 0.5f,
            new ConfigDescription(
                "Multiplier for turn speed during polearms' regular attack\n" +
                "Vanilla: 0.5\n" +
                "Recommended: 0.5",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Polearm special rotation defaults to 0.2, identical to its listed vanilla value.
        PolearmsSpecialAttackRotationModifier = Plugin._Instance.config<float>(PolearmsSection,
            "Special Attack Rotation Modifier", 0.2f, new ConfigDescription(
                "Multiplier for turn speed during polearms' special attack\n" +
                "Vanilla: 0.2\n" +
                "Recommended: 0.2",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        PolearmsCriticalBonus = Plugin._Instance.config<float>(PolearmsSection, "Critical Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a polearm\n" +
                "Vanilla: 2\n" +
                "Recommended: 2",
                new AcceptableValueRange<float>(1f, 3f)));

        // Default 1.2, within the 1..10 flanking range.
        PolearmsFlankingBonus = Plugin._Instance.config<float>(PolearmsSection, "Flanking Bonus", 1.2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a polearm\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.5",
                new AcceptableValueRange<float>(1f, 10f)));

        PolearmsStaggerBonus = Plugin._Instance.config<float>(PolearmsSection, "Stagger Bonus", 0.8f,
            new ConfigDescription(
                "Part of the polearm's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 0.8",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Key "Speical Stagger Bonus" is used as written. The range 0..6 is the widest stagger
        // range here and reaches up to the listed vanilla 6.
        PolearmsSpecialStaggerBonus = Plugin._Instance.config<float>(PolearmsSection,
            "Speical Stagger Bonus", 1.4f,
            new ConfigDescription(
                "Part of the polearm's special attack damage that counts towards staggering enemies\n" +
                "Vanilla: 6\n" +
                "Recommended: 1.4",
                new AcceptableValueRange<float>(0f, 6f)));

        // Spears section. Its regular rotation multiplier uses 0..1 with the non-percent tag.
        SpearsAttackRotationModifier = Plugin._Instance.config<float>(SpearsSection,
            "Attack Rotation Modifier", 0.3f,
            new ConfigDescription(
                "Multiplier for turn speed during spears' regular attack\n" +
                "Vanilla: 0.2\n" +
                "Recommended: 0.3",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Range 0..10 with default 5, far above the other special rotation multipliers, and no
        // non-percent tag.
        SpearsSpecialAttackRotationModifier = Plugin._Instance.config<float>(SpearsSection,
            "Special Attack Rotation Modifier", 5f,
            new ConfigDescription(
                "Multiplier for turn speed during spears' special attack\n" +
                "Vanilla: 5\n" +
                "Recommended: 5",
                new AcceptableValueRange<float>(0f, 10f)));

        SpearsCriticalBonus = Plugin._Instance.config<float>(SpearsSection, "Critical Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a spear\n" +
                "Vanilla: 2\n" +
                "Recommended: 2",
                new AcceptableValueRange<float>(1f, 3f)));

        SpearsFlankingBonus = Plugin._Instance.config<float>(SpearsSection, "Flanking Bonus", 1.2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a spear\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.2",
                new AcceptableValueRange<float>(1f, 10f)));

        SpearsStaggerBonus = Plugin._Instance.config<float>(SpearsSection, "Stagger Bonus", 0.7f,
            new ConfigDescription(
                "Part of the spear's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 0.7",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Spear special stagger uses 0..1, unlike the polearm special stagger's 0..6.
        SpearsSpecialStaggerBonus = Plugin._Instance.config<float>(SpearsSection, "Special Stagger Bonus", 1f,
            new ConfigDescription(
                "Part of the spear's special attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Shields section. The key "Parry Time Windows" is used as written. Default 0.13 seconds,
        // limited to 0..1.
        ParryTimeWindow = Plugin._Instance.config<float>(ShieldsSection, "Parry Time Windows", 0.13f,
            new ConfigDescription(
                "Length of parry time window in seconds\n" +
                "Vanilla: 0.25\n" +
                "Recommended: 0.25, 0.13, 0.1",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Same cosine encoding as the flanking angles: 0.5 means 120°. No
        // ConfigurationManagerAttributes tag is passed here, unlike the tower shield entry below.
        ShieldProtectionArc = Plugin._Instance.config<float>(ShieldsSection, "Shield Protection Arc", 0.5f,
            new ConfigDescription(
                "Shield protection arc\n" +
                "Vanilla: 0\n" +
                "Recommended: 0 = 180°, 0.259 = 150°, 0.5 = 120°, 0.707 = 90°, 0.866 = 60°, 0.966 = 30°, 1 = 0°",
                new AcceptableValueRange<float>(0f, 1f)));

        // Default 0.259 means 2 × acos(0.259) ≈ 150°, wider than the 120° default of the regular
        // shield arc.
        TowerShieldProtectionArc = Plugin._Instance.config<float>(ShieldsSection,
            "Tower Shield Protection Arc", 0.259f,
            new ConfigDescription(
                "Shield protection arc\n" +
                "Vanilla: 0\n" +
                "Recommended: 0 = 180°, 0.259 = 150°, 0.5 = 120°, 0.707 = 90°, 0.866 = 60°, 0.966 = 30°, 1 = 0°",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // The range -1..1 allows a negative multiplier. Default 0.2, against the listed vanilla
        // 0.8.
        BlockingStaminaRegenModifier = Plugin._Instance.config<float>(ShieldsSection,
            "Blocking Stamina Regen Modifier", 0.2f,
            new ConfigDescription(
                "Multiplier to stamina regen while blocking\n" +
                "Vanilla: 0.8\n" +
                "Recommended: 0.2",
                new AcceptableValueRange<float>(-1f, 1f)));

        // Defaults to Off, although the listed vanilla value is true.
        EnableRemoteParry = Plugin._Instance.config<Toggle>(ShieldsSection, "Enable Remote Parry", Toggle.Off,
            new ConfigDescription(
                "Allow staggering enemies on parrying their projectile attacks\n" +
                "Vanilla: true\n" +
                "Recommended: false"));

        // Axes section: rotation, critical, flanking and stagger entries only, with no
        // special-attack variants.
        AxesAttackRotationModifier = Plugin._Instance.config<float>(AxesSection, "Attack Rotation Modifier", 0.4f,
            new ConfigDescription(
                "Multiplier for turn speed during axes' regular attack\n" +
                "Vanilla: 0.3\n" +
                "Recommended: 0.4",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        AxesCriticalBonus = Plugin._Instance.config<float>(AxesSection, "Critical Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with an axe\n" +
                "Vanilla: 2\n" +
                "Recommended: 1.4",
                new AcceptableValueRange<float>(1f, 3f)));

        AxesFlankingBonus = Plugin._Instance.config<float>(AxesSection, "Flanking Bonus", 1.2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with an axe\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.2",
                new AcceptableValueRange<float>(1f, 10f)));

        // Axe stagger defaults to 0.8 within 0..1.
        AxesStaggerBonus = Plugin._Instance.config<float>(AxesSection, "Stagger Bonus", 0.8f,
            new ConfigDescription(
                "Part of the axe's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 0.8",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Battleaxes section. The key "Enable Attack Chaining" also appears in the Greatsword
        // section. The section constant keeps the two apart.
        EnableBattleaxesAttackChaining = Plugin._Instance.config<Toggle>(BattleaxesSection,
            "Enable Attack Chaining", Toggle.On,
            new ConfigDescription(
                "Enable the ability to chain 2nd and 3rd attack indefinitely\n" +
                "Vanilla: false\n" +
                "Recommended: true"));

        // Range -1..0. Default -0.1 is half the magnitude of the listed vanilla -0.2, and a stored
        // positive value is clamped to 0.
        BattleaxesMovementSpeedModifier = Plugin._Instance.config<float>(BattleaxesSection,
            "Movement Speed Modifier",
            -0.1f,
            new ConfigDescription(
                "Modifier to player's movement speed applied while wielding a battleaxe\n" +
                "Vanilla: -0.2\n" +
                "Recommended: -0.1",
                new AcceptableValueRange<float>(-1f, 0f)));

        // The description carries no vanilla or recommended line. Default 0.7 within 0..1.
        BattleaxesAttackRotationModifier = Plugin._Instance.config<float>(BattleaxesSection,
            "Attack Rotation Modifier",
            0.7f,
            new ConfigDescription(
                "Multiplier for turn speed during battleaxes' regular attacks",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Default 1 is the upper bound of 0..1, so this rotation multiplier can only be lowered.
        BattleaxesSpecialAttackRotationModifier = Plugin._Instance.config<float>(BattleaxesSection,
            "Special Attack Rotation Modifier",
            1f, new ConfigDescription(
                "Multiplier for turn speed during battleaxes' special attack",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }
            ));

        // Battleaxe critical bonus, default 2 within the shared 1..3 range.
        BattleaxesCriticalBonus = Plugin._Instance.config<float>(BattleaxesSection,
            "Critical Bonus",
            2f,
            new ConfigDescription("Multiplier to bonus damage on staggered enemies when attacking with a battleaxe\n" +
                                  "Vanilla: 2\n" +
                                  "Recommended: 1.4",
                new AcceptableValueRange<float>(1f, 3f)));

        BattleaxesFlankingBonus = Plugin._Instance.config<float>(BattleaxesSection,
            "Flanking Bonus",
            1.2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a battleaxe\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.2",
                new AcceptableValueRange<float>(1f, 10f)));

        // Range 0..1.5 with default 1.5 at the ceiling.
        BattleaxesStaggerBonus = Plugin._Instance.config<float>(BattleaxesSection,
            "Stagger Bonus",
            1.5f,
            new ConfigDescription("Part of the battleaxe's attack damage that counts towards staggering enemies\n" +
                                  "Vanilla: 1\n" +
                                  "Recommended: 1.5",
                new AcceptableValueRange<float>(0f, 1.5f)));

        // Range 2..4. The default 2 is the floor and the listed vanilla 4 is the ceiling, so a
        // stored 1 is clamped to 2.
        BattleaxesSpecialStaggerBonus = Plugin._Instance.config<float>(BattleaxesSection,
            "Special Stagger Bonus",
            2f,
            new ConfigDescription(
                "Part of the battleaxe's special attack damage that counts towards staggering enemies\n" +
                "Vanilla: 4\n" +
                "Recommended: 2",
                new AcceptableValueRange<float>(2f, 4f)));

        // Pickaxes section. Its rotation, critical, flanking and stagger entries mirror the axe
        // set.
        PickaxesAttackRotationModifier = Plugin._Instance.config<float>(PickaxesSection,
            "Attack Rotation Modifier", 0.4f,
            new ConfigDescription(
                "Multiplier for turn speed during pickaxes' regular attacks\n" +
                "Vanilla:0.3\n" +
                "Recommended: 0.4",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        PickaxesCriticalBonus = Plugin._Instance.config<float>(PickaxesSection, "Critical Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a pickaxe\n" +
                "Vanilla: 2\n" +
                "Recommended: 1.4",
                new AcceptableValueRange<float>(1f, 3f)));

        PickaxesFlankingBonus = Plugin._Instance.config<float>(PickaxesSection, "Flanking Bonus", 1.2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a pickaxe\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.2",
                new AcceptableValueRange<float>(1f, 10f)));

        // Range 0..1.6 with default 1.6, which again puts the default at the upper bound.
        PickaxesStaggerBonus = Plugin._Instance.config<float>(PickaxesSection, "Stagger Bonus", 1.6f,
            new ConfigDescription(
                "Part of the pickaxe's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.6",
                new AcceptableValueRange<float>(0f, 1.6f)));

        // Sneak section. The description says the scaling runs from half the vanilla bonus at
        // sneak 0 to full at sneak 100.
        EnableSneakAttackScaling = Plugin._Instance.config<Toggle>(SneakSection, "Enable Sneak Attack Scaling",
            Toggle.On,
            new ConfigDescription(
                "Enable or disable new sneak attack bonus damage scaling - by default half vanilla value at sneak 0 and full vanilla value at sneak 100\n" +
                "Vanilla: Disabled\n" +
                "Recommended: Enabled"));

        // Range 0..2. Per its description, 0 removes melee sneak attack bonuses entirely and 2
        // doubles the listed values.
        MeleeSneakAttackModifier = Plugin._Instance.config<float>(SneakSection, "Melee Sneak Attack Modifier", 1f,
            new ConfigDescription(
                "Multiplier for melee sneak attack damage values - setting this to 0 disables melee sneak attack bonuses altogether\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 2f)));

        // Ranged counterpart with the same 0..2 range and default 1.
        RangeSneakAttackModifier = Plugin._Instance.config<float>(SneakSection, "Range Sneak Attack Modifier", 1f,
            new ConfigDescription(
                "Multiplier for ranged sneak attack damage values - setting this to 0 disables ranged sneak attack bonuses altogether\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 2f)));

        // Crossbow entries are registered here, after the Sneak section. The subtrahend range is
        // 0..3, wider than the bow's 0..2.
        BaseReloadSpeed = Plugin._Instance.config<float>(CrossbowsSection, "Base Reload Speed", 0f,
            new ConfigDescription(
                "Subtrahend, in seconds, applied to base reload speed time\n" +
                "Vanilla: 0\n" +
                "Recommended: 0, 0.5, 1",
                new AcceptableValueRange<float>(0f, 3f)));

        // Range 0..10. Unlike the bow's draw multiplier it permits 0, and values between 0 and 1
        // reduce the described scaling.
        ReloadSpeedSkillFactorMultiplier = Plugin._Instance.config<float>(CrossbowsSection,
            "Reload Speed Skill Factor Multiplier", 1f,
            new ConfigDescription(
                "Multiplier applied to crossbow's reload speed scaling\n" +
                "Recommended: 1, 1.5, 2.33",
                new AcceptableValueRange<float>(0f, 10f)));

        // Crossbow critical bonus, default 2 within 1..3.
        CrossbowsCriticalBonus = Plugin._Instance.config<float>(CrossbowsSection, "Critical Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies with a crossbow\n" +
                "Vanilla: 2\n" +
                "Recommended: 1.4",
                new AcceptableValueRange<float>(1f, 3f)));
        // Matches the bow stagger bonus: default 0.3 within 0..1 with the non-percent tag.
        CrossbowsStaggerBonus = Plugin._Instance.config<float>(CrossbowsSection, "Stagger Bonus", 0.3f,
            new ConfigDescription(
                "Part of the crossbow's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 0.3",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // DualKnives section. Its entries mirror the knife set, including the 0..5 regular
        // rotation range.
        DualKnivesAttackRotationModifier = Plugin._Instance.config<float>(DualKnivesSection,
            "Attack Rotation Modifier", 2f,
            new ConfigDescription(
                "Multiplier for turn speed during  dualknives' regular attack\n" +
                "Vanilla: 1\n" +
                "Recommended: 2",
                new AcceptableValueRange<float>(0f, 5f)));

        DualKnivesSpecialAttackRotationModifier = Plugin._Instance.config<float>(DualKnivesSection,
            "Special Attack Rotation Modifier", 0.3f,
            new ConfigDescription(
                "Multiplier for turn speed during dualknives' special attack\n" +
                "Vanilla: 0\n" +
                "Recommended: 0.3",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Default 3 is the ceiling of the 1..3 range, as with single knives.
        DualKnivesCriticalBonus = Plugin._Instance.config<float>(DualKnivesSection, "Critical Bonus", 3f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a dualknife\n" +
                "Vanilla: 2\n" +
                "Recommended: 3",
                new AcceptableValueRange<float>(1f, 3f)));

        DualKnivesFlankingBonus = Plugin._Instance.config<float>(DualKnivesSection, "Flanking Bonus", 2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a dualknife\n" +
                "Vanilla: 1\n" +
                "Recommended: 2",
                new AcceptableValueRange<float>(1f, 10f)));

        // The dual-knife arc uses the same cosine encoding. 0.707 would mean about 90°.
        DualKnivesFlankingAngle = Plugin._Instance.config<float>(DualKnivesSection, "Flanking Angle", 0.5f,
            new ConfigDescription(
                "Arc behind the enemy that the player should be positioned in to apply the flanking bonus when attacking with a dualknife\n" +
                "Vanilla: 0\n" +
                "Recommended: 0 = 180°, 0.259 = 150°, 0.5 = 120°, 0.707 = 90°, 0.866 = 60°, 0.966 = 30°, 1 = 0°",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        DualKnivesStaggerBonus = Plugin._Instance.config<float>(DualKnivesSection, "Stagger Bonus", 1f,
            new ConfigDescription(
                "Part of the dualknife's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Dual-knife special stagger defaults to 1, the top of 0..1.
        DualKnivesSpecialStaggerBonus = Plugin._Instance.config<float>(DualKnivesSection,
            "Special Stagger Bonus", 1f,
            new ConfigDescription(
                "Part of the dualknife's special attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 1",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Greatsword section. The chaining Toggle uses the same key as the battleaxe one but a
        // different section, so they are separate options.
        EnableGreatswordAttackChaining = Plugin._Instance.config<Toggle>(GreatswordSection,
            "Enable Attack Chaining", Toggle.On,
            new ConfigDescription(
                "Enable the ability to chain 2nd and 3rd attack indefinitely\n" +
                "Vanilla: false\n" +
                "Recommended: true")
        );

        // Range -1..0 with default -0.1, the same as the battleaxe movement modifier.
        GreatswordMovementSpeedModifier = Plugin._Instance.config<float>(GreatswordSection,
            "Movement Speed Modifier",
            -0.1f,
            new ConfigDescription(
                "Modifier to player's movement speed applied while wielding a greatsword\n" +
                "Vanilla: -0.2\n" +
                "Recommended: -0.1",
                new AcceptableValueRange<float>(-1f, 0f)));

        // Default 0.7, no vanilla line, bounded to 0..1.
        GreatswordAttackRotationModifier = Plugin._Instance.config<float>(GreatswordSection,
            "Attack Rotation Modifier",
            0.7f,
            new ConfigDescription(
                "Multiplier for turn speed during greatswords' regular attacks",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }));

        // Default 1 at the upper bound of 0..1.
        GreatswordSpecialAttackRotationModifier = Plugin._Instance.config<float>(GreatswordSection,
            "Special Attack Rotation Modifier",
            1f, new ConfigDescription(
                "Multiplier for turn speed during greatswords' special attack",
                new AcceptableValueRange<float>(0f, 1f),
                new ConfigurationManagerAttributes { ShowRangeAsPercent = false }
            ));

        GreatswordCriticalBonus = Plugin._Instance.config<float>(GreatswordSection,
            "Critical Bonus",
            2f,
            new ConfigDescription(
                "Multiplier to bonus damage on staggered enemies when attacking with a greatsword\n" +
                "Vanilla: 2\n" +
                "Recommended: 1.4",
                new AcceptableValueRange<float>(1f, 3f)));

        // Greatsword flanking bonus, default 1.2 within 1..10.
        GreatswordFlankingBonus = Plugin._Instance.config<float>(GreatswordSection,
            "Flanking Bonus",
            1.2f,
            new ConfigDescription(
                "Multiplier to bonus damage when striking an enemy from behind with a greatsword\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.2",
                new AcceptableValueRange<float>(1f, 10f)));

        // Range 0..1.5 with default 1.5 at the ceiling.
        GreatswordStaggerBonus = Plugin._Instance.config<float>(GreatswordSection,
            "Stagger Bonus",
            1.5f,
            new ConfigDescription(
                "Part of the greatsword's attack damage that counts towards staggering enemies\n" +
                "Vanilla: 1\n" +
                "Recommended: 1.5",
                new AcceptableValueRange<float>(0f, 1.5f)));

        // The last registration. Range 2..4 with default 2 at the floor, mirroring the battleaxe
        // special stagger bonus.
        GreatswordSpecialStaggerBonus = Plugin._Instance.config<float>(GreatswordSection,
            "Special Stagger Bonus",
            2f,
            new ConfigDescription(
                "Part of the greatsword's special attack damage that counts towards staggering enemies\n" +
                "Vanilla: 4\n" +
                "Recommended: 2",
                new AcceptableValueRange<float>(2f, 4f)));
    }

    /// <summary>
    /// A tag object handed to ConfigDescription. Nothing in this class reads it back; tag readers
    /// find its members by field name through reflection. It is private and nested because only
    /// Init creates instances.
    /// </summary>
    private class ConfigurationManagerAttributes {
        /// <summary>
        /// Nullable so that null can mean the option was not set. Init only ever sets it to false.
        /// UsedImplicitly keeps code analysis from reporting a field that no code here reads.
        /// </summary>
        [UsedImplicitly] public bool? ShowRangeAsPercent;
    }
}
