using UnityEngine;

/// <summary>
/// Integer block position or offset. A value type: copies are independent and equal positions
/// compare equal (dictionary keys).
/// </summary>
public struct Vector3i
{
	public int x;
	public int y;
	public int z;

	public static readonly Vector3i Zero = new Vector3i(0, 0, 0);
	public static readonly Vector3i Up = new Vector3i(0, 1, 0);
	public static readonly Vector3i Down = new Vector3i(0, -1, 0);
	public static readonly Vector3i Forward = new Vector3i(0, 0, 1);
	public static readonly Vector3i Back = new Vector3i(0, 0, -1);
	public static readonly Vector3i Left = new Vector3i(-1, 0, 0);
	public static readonly Vector3i Right = new Vector3i(1, 0, 0);

	/// <summary>
	/// The six neighbours: the four sides, then up, then down last.
	/// </summary>
	public static readonly Vector3i[] Directions = new Vector3i[] { Forward, Back, Left, Right, Up, Down };

	public Vector3i(int x, int y, int z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3i operator +(Vector3i a, Vector3i b)
	{
		return new Vector3i(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3i operator -(Vector3i a, Vector3i b)
	{
		return new Vector3i(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static bool operator ==(Vector3i a, Vector3i b)
	{
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}

	public static bool operator !=(Vector3i a, Vector3i b)
	{
		return !(a == b);
	}

	/// <summary>
	/// The cell that holds the point (each coordinate floored). Implicit, so a Vector3 plus a
	/// Vector3i gives a Vector3i; the other way stays explicit to keep that sum unambiguous.
	/// </summary>
	public static implicit operator Vector3i(Vector3 v)
	{
		return new Vector3i(Mathf.FloorToInt(v.x), Mathf.FloorToInt(v.y), Mathf.FloorToInt(v.z));
	}

	public static explicit operator Vector3(Vector3i v)
	{
		return new Vector3(v.x, v.y, v.z);
	}

	public override bool Equals(object obj)
	{
		return obj is Vector3i && this == (Vector3i)obj;
	}

	public override int GetHashCode()
	{
		return (x * 73856093) ^ (y * 19349663) ^ (z * 83492791);
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ", " + z + ")";
	}
}
