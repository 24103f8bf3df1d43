/*
 * Hull data for a ship: hit points, their maximum, hull type and a list of drop names. A ship
 * counts as alive while its hit points are above zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StarShip
{
    public int HitPoints { get; private set; }
    public int MaxHitPoints { get; private set; }
    public Type HullType { get; private set; }
    public List<string> Drop{ get; private set; }
    
    public bool IsAlive
    {
        get
        {
            return HitPoints > 0;
        }
    }

    public enum Type
    {
        hero,
        small,
        medium,
        big
    }

    public StarShip(StarShipConfig config, List<string> drop = null)
    {
        HullType = config.Type;
        HitPoints = config.HitPoints;
        MaxHitPoints = config.HitPoints;
        // A null drop list becomes an empty list; the other constructor leaves Drop unset.
        Drop = drop ?? new List<string>();
    }

	public StarShip(Type type = Type.medium, int hp = 100)
	{
		HullType = type;
		HitPoints = hp;
		MaxHitPoints = hp;
	}

    public void Hit(int damage)
    {
        // There is no clamp: 10 HP hit for 15 gives -5, and IsAlive is then false.
        HitPoints -= damage;
        if (!IsAlive)
        {
            Destroy();
        }
    }

    private void Destroy()
    {
        Debug.Log("Destroy");
    }
}
