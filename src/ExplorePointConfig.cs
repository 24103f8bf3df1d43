/*
 * Describes a map point in polar form, radius and angle in degrees, with an optional battle.
 */
using UnityEngine;

public class ExplorePointConfig
{
    public float Radius { get; private set; }
    public float Angle { get; private set; }
    public BattleActivityConfig Battle { get; private set; }

    public ExplorePointConfig(float radius, float angle, BattleActivityConfig activity = null)
    {
        Radius = radius;
        Angle = angle;
        Battle = activity;
    }

    public Vector3 GetPosition(float angleShift = 0)
    {
        // Up is scaled by the radius and rotated by the angle: radius 1 at angle 90 gives (-1, 0,
        // 0), because a positive Z rotation turns counterclockwise.
        return Quaternion.Euler(0, 0, Angle + angleShift) * (Vector3.up * Radius);
    }
}
