/*
 * Settings for building a ship, fixed at construction: hull type, starting hit points and a drop
 * count, defaulting to small, 10 and 1.
 */
using UnityEngine;

public sealed class StarShipConfig
{
    public int HitPoints { get; private set; }
    public StarShip.Type Type { get; private set; }
    public int DropCount { get; private set; }

    public StarShipConfig(StarShip.Type type = StarShip.Type.small, int hitPoints = 10,   int dropCount = 1)
    {
        HitPoints = hitPoints;
        Type = type;
        DropCount = dropCount;
    }

}
