/// <summary>
/// Integer offset on the horizontal plane (x and z).
/// </summary>
public struct Vector2i
{
	public int x;
	public int z;

	/// <summary>
	/// The four side neighbours: +z, -z, -x, +x.
	/// </summary>
	public static readonly Vector2i[] Directions = new Vector2i[] {
		new Vector2i(0, 1), new Vector2i(0, -1), new Vector2i(-1, 0), new Vector2i(1, 0)
	};

	/// <summary>
	/// The four diagonal neighbours.
	/// </summary>
	public static readonly Vector2i[] DiagonalDirections = new Vector2i[] {
		new Vector2i(1, 1), new Vector2i(1, -1), new Vector2i(-1, -1), new Vector2i(-1, 1)
	};

	public Vector2i(int x, int z)
	{
		this.x = x;
		this.z = z;
	}
}
