using UnityEngine;

/// <summary>
/// Axis-aligned box in scene coordinates (block positions minus World.centerAxis). The Calculate*
/// methods clip a move of another box along one axis against this one, as in the usual swept-box
/// collision: move Y first, then X, then Z, offsetting the moving box after each axis.
/// </summary>
public class AABB
{
	public float minX;
	public float minY;
	public float minZ;
	public float maxX;
	public float maxY;
	public float maxZ;

	public AABB()
	{
	}

	public AABB(float minX, float minY, float minZ, float maxX, float maxY, float maxZ)
	{
		this.minX = minX;
		this.minY = minY;
		this.minZ = minZ;
		this.maxX = maxX;
		this.maxY = maxY;
		this.maxZ = maxZ;
	}

	public float MinY
	{
		get
		{
			return minY;
		}
		set
		{
			minY = value;
		}
	}

	public float MaxY
	{
		get
		{
			return maxY;
		}
		set
		{
			maxY = value;
		}
	}

	public Vector3 center
	{
		get
		{
			return new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, (minZ + maxZ) * 0.5f);
		}
	}

	/// <summary>
	/// The bottom centre: an entity's position, or a point inside the cell of a block box.
	/// </summary>
	public Vector3 getPos()
	{
		return new Vector3((minX + maxX) * 0.5f, minY, (minZ + maxZ) * 0.5f);
	}

	public bool IsVec3Inside(Vector3 v)
	{
		return v.x > minX && v.x < maxX && v.y > minY && v.y < maxY && v.z > minZ && v.z < maxZ;
	}

	public void Offset(float x, float y, float z)
	{
		minX += x;
		minY += y;
		minZ += z;
		maxX += x;
		maxY += y;
		maxZ += z;
	}

	public void Offset(Vector3 v)
	{
		Offset(v.x, v.y, v.z);
	}

	/// <summary>
	/// A new box stretched by the move (x, y, z): the space this box sweeps through.
	/// </summary>
	public AABB AddCoord(float x, float y, float z)
	{
		AABB box = new AABB(minX, minY, minZ, maxX, maxY, maxZ);
		if (x < 0f)
			box.minX += x;
		else
			box.maxX += x;
		if (y < 0f)
			box.minY += y;
		else
			box.maxY += y;
		if (z < 0f)
			box.minZ += z;
		else
			box.maxZ += z;
		return box;
	}

	/// <summary>
	/// Shortens the move x of other so that it stops at this box; unchanged when the two do not
	/// overlap on y and z.
	/// </summary>
	public float CalculateXOffset(AABB other, float x)
	{
		if (other.maxY <= minY || other.minY >= maxY || other.maxZ <= minZ || other.minZ >= maxZ)
		{
			return x;
		}
		if (x > 0f && other.maxX <= minX)
		{
			x = Mathf.Min(x, minX - other.maxX);
		}
		else if (x < 0f && other.minX >= maxX)
		{
			x = Mathf.Max(x, maxX - other.minX);
		}
		return x;
	}

	public float CalculateYOffset(AABB other, float y)
	{
		if (other.maxX <= minX || other.minX >= maxX || other.maxZ <= minZ || other.minZ >= maxZ)
		{
			return y;
		}
		if (y > 0f && other.maxY <= minY)
		{
			y = Mathf.Min(y, minY - other.maxY);
		}
		else if (y < 0f && other.minY >= maxY)
		{
			y = Mathf.Max(y, maxY - other.minY);
		}
		return y;
	}

	/// <summary>
	/// Like CalculateYOffset, but a box stuck inside this one is lifted to its top.
	/// </summary>
	public float CalculateYOffsetFloatUp(AABB other, float y)
	{
		if (other.maxX <= minX || other.minX >= maxX || other.maxZ <= minZ || other.minZ >= maxZ)
		{
			return y;
		}
		if (other.minY < maxY && other.maxY > minY)
		{
			return Mathf.Max(y, maxY - other.minY);
		}
		return CalculateYOffset(other, y);
	}

	public float CalculateZOffset(AABB other, float z)
	{
		if (other.maxX <= minX || other.minX >= maxX || other.maxY <= minY || other.minY >= maxY)
		{
			return z;
		}
		if (z > 0f && other.maxZ <= minZ)
		{
			z = Mathf.Min(z, minZ - other.maxZ);
		}
		else if (z < 0f && other.minZ >= maxZ)
		{
			z = Mathf.Max(z, maxZ - other.minZ);
		}
		return z;
	}
}
