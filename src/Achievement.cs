/// <summary>
/// Two achievements: upgrading the tank and hatching an egg.
/// </summary>
public enum Achievement
{
    UpgradeTank,
    HatchEgg
}
