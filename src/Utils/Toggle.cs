namespace CombatOverhaulREwrite.Utils;

/// <summary>
/// An On/Off switch, shown in the config file as On or Off.
/// </summary>
public enum Toggle
{
    On,
    Off
}
