// Stand-in for Unity's Vector3.
namespace UnityEngine;

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z = 0)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);

    /// <summary>
    /// Exact match, unlike Unity's ==, which also treats nearly equal vectors as equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b)
    {
        return a.x == b.x && a.y == b.y && a.z == b.z;
    }

    public static bool operator !=(Vector3 a, Vector3 b)
    {
        return !(a == b);
    }

    public override bool Equals(object obj)
    {
        return obj is Vector3 other && this == other;
    }

    public override int GetHashCode()
    {
        return (x, y, z).GetHashCode();
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + ", " + z + ")";
    }
}
