using UnityEngine;

/// <summary>
/// Extension methods on Unity vectors; the xz plane maps to Vector2 (x, y).
/// </summary>
public static class VectorExtension
{
	public static Vector3 SetY(this Vector3 vec3, float y)
	{
		return new Vector3(vec3.x, y, vec3.z);
	}

	public static Vector2 ToVector2(this Vector3 vec3)
	{
		return new Vector2(vec3.x, vec3.z);
	}

	public static Vector3 ToVector3(this Vector2 vec2)
	{
		return new Vector3(vec2.x, 0, vec2.y);
	}

	/// <summary>
	/// True when x and y are both below those of other.
	/// </summary>
	public static bool LessThanIgnoreZ(this Vector3 vec3, Vector3 other)
	{
		return vec3.x < other.x && vec3.y < other.y;
	}

	/// <summary>
	/// True when x and y are both above those of other.
	/// </summary>
	public static bool BiggerThanIgnoreZ(this Vector3 vec3, Vector3 other)
	{
		return vec3.x > other.x && vec3.y > other.y;
	}
}
