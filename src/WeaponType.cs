/// <summary>
/// What a weapon deals; a ship has a protection against each.
/// </summary>
public enum WeaponType
{
    Kinetic,
    Laser,
    Missile
}
