// Lets files outside the Block classes (Map, BlockRemover) name the nested direction enum unqualified.
global using BlockFromDirection = Block.BlockFromDirection;

/// <summary>
/// The nested types and constants of Block that Block.cs and its callers use.
/// </summary>
public partial class Block
{
	/// <summary>
	/// Blocks per chunk side along x and z.
	/// </summary>
	public const int ChunkWidth = 16;

	/// <summary>
	/// The tool a block is dug with. Stored in one byte (materialID); ToolType takes its digging
	/// tool numbers from these values.
	/// </summary>
	public enum DiggingType
	{
		None = 0,
		Digging_Pickaxe = 1,
		Digging_Shovel = 2,
		Digging_Shears = 3
	}

	/// <summary>
	/// The side on which the other block (the one attached to, or the one dug) lies:
	/// Forward is +z, Back -z, Left -x, Right +x.
	/// </summary>
	public enum BlockFromDirection
	{
		Up,
		Down,
		Forward,
		Back,
		Left,
		Right
	}
}
