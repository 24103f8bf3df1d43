/*
 * Integer grid position with value equality, addition and readable text, used by the pixel font
 * for character cells.
 */
using UnityEngine;
using System;

[Serializable]
public struct Coord
{
    public int x;
    public int y;

    public Coord(int newX = 0, int newY = 0)
    {
        this.x = newX;
        this.y = newY;
    }

    public Coord(float newX, float newY)
    {
        // Mathf.Round sends halves to the even integer, so (2.5f, 3.6f) becomes (2, 4).
        this.x = (int)Mathf.Round(newX);
        this.y = (int)Mathf.Round(newY);
    }

    public static bool operator == (Coord c1, Coord c2)
    {
        return c1.Equals(c2); 
    }

    public static bool operator != (Coord c1, Coord c2)
    {
        return !c1.Equals(c2);
    }

    public static Coord operator +(Coord c1, Coord c2)
    {
        return new Coord(c1.x + c2.x, c1.y + c2.y);
    }

    public override bool Equals(object obj)
    {
        if (obj is Coord)
        {
            var tmp = (Coord)obj;
            // Two Coords are equal when both x and y match; any other object falls back to the
            // base comparison.
            return (tmp.x == x) && (tmp.y == y);
        }
        else
        {
            return base.Equals(obj);
        }
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        // Formats as (x: y), for example (3: -1).
        return string.Format("({0}: {1})", x, y);
    }
}
