using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the mesh data of a chunk. Normal cubes are built here; other blocks add their shapes
/// through Block.GenBlockMesh, which calls the Add methods below. bx, by, bz are world block
/// coordinates, x, y, z the position inside the chunk. Vertices are relative to the chunk's
/// corner; vertex colours hold the biome tint times the brightness of the light (World.lightValue).
/// GenMesh may run on a background thread: the buffers belong to the calling thread and the
/// result waits for ChunkGameObject.CreateFromChunk, which makes the Unity mesh on the main thread.
/// </summary>
public class MeshGenerator
{
	/// <summary>
	/// The mesh data of one chunk: one vertex list, one triangle list per atlas (the index of the
	/// material in BlockMaterialController.materials).
	/// </summary>
	public class MeshData
	{
		public List<Vector3> vertices = new List<Vector3>();
		public List<Vector2> uv = new List<Vector2>();
		public List<Color32> colors = new List<Color32>();
		public List<List<int>> triangles = new List<List<int>>();
		// The chunks around the one built (-x, +x, -z, +z; null outside the map) and the cube table.
		internal Chunk[] around = new Chunk[4];
		internal bool[] solid;
	}

	// Faces of a box: Up, Bottom, Front (+z), Back (-z), Left (-x), Right (+x).
	private const int Up = 0, Bottom = 1, Front = 2, Back = 3, Left = 4, Right = 5;
	private static readonly int[,] faceDirs = { { 0, 1, 0 }, { 0, -1, 0 }, { 0, 0, 1 }, { 0, 0, -1 }, { -1, 0, 0 }, { 1, 0, 0 } };
	// Corners of each face (0 = min, 1 = max on x, y, z), clockwise seen from outside, starting at
	// the texture's lower left, as ItemMeshGenerator orders them.
	private static readonly int[][] faceCorners =
	{
		new int[] { 0,1,0, 0,1,1, 1,1,1, 1,1,0 },
		new int[] { 0,0,1, 0,0,0, 1,0,0, 1,0,1 },
		new int[] { 1,0,1, 1,1,1, 0,1,1, 0,0,1 },
		new int[] { 0,0,0, 0,1,0, 1,1,0, 1,0,0 },
		new int[] { 0,0,1, 0,1,1, 0,1,0, 0,0,0 },
		new int[] { 1,0,0, 1,1,0, 1,1,1, 1,0,1 },
	};

	private static Dictionary<Chunk, MeshData> builtMeshes = new Dictionary<Chunk, MeshData>();

	// The build of the calling thread; helpers get it as an argument (a thread-static read is slow).
	[System.ThreadStatic]
	private static MeshData building;

	public void GenMesh(Chunk chunk)
	{
		MeshData d = new MeshData();
		World world = MonoInstance<World>.instance;
		Map map = world != null ? world.map : null;
		for (int i = 0; i < 4; i++)
		{
			int cx = chunk.chunkX + (i == 0 ? -1 : i == 1 ? 1 : 0), cz = chunk.chunkZ + (i == 2 ? -1 : i == 3 ? 1 : 0);
			d.around[i] = map != null && map.IsChunkExist(cx, cz) ? map.GetChunk(cx, cz) : null;
		}
		// Blocks drawn as normal cubes hide the faces next to them.
		bool[] isSolid = new bool[256];
		for (int i = 0; i < 256; i++)
		{
			isSolid[i] = Block.blocks[i] != null && Block.blocks[i].blockProperty != null && Block.blocks[i].RenderAsNormalBlock();
		}
		d.solid = isSolid;
		building = d;
		byte[] ids = chunk.blockIds;
		for (int x = 0; x < 16; x++)
		{
			for (int z = 0; z < 16; z++)
			{
				for (int y = 0; y < 128; y++)
				{
					BlockType type = (BlockType)ids[x * 2048 + y * 16 + z];
					if (type == BlockType.Air)
					{
						continue;
					}
					if (isSolid[(byte)type])
					{
						// Most cells lie inside the ground with no face to show.
						if (x > 0 && x < 15 && z > 0 && z < 15 && y > 0 && y < 127 && isSolid[ids[x * 2048 + y * 16 + z + 1]] && isSolid[ids[x * 2048 + y * 16 + z - 1]] && isSolid[ids[x * 2048 + y * 16 + z + 16]] && isSolid[ids[x * 2048 + y * 16 + z - 16]] && isSolid[ids[x * 2048 + y * 16 + z + 2048]] && isSolid[ids[x * 2048 + y * 16 + z - 2048]])
						{
							continue;
						}
						AddCube(d, chunk, type, x, y, z);
					}
					else if (Block.blocks[(byte)type] != null)
					{
						Block.blocks[(byte)type].GenBlockMesh(this, map, (chunk.chunkX << 4) + x, y, (chunk.chunkZ << 4) + z, chunk, x, y, z, chunk.GetLightValue(x, y, z));
					}
				}
			}
		}
		lock (builtMeshes)
		{
			builtMeshes[chunk] = d;
		}
		building = null;
	}

	/// <summary>
	/// The mesh data built last for the chunk, once (null when nothing new was built).
	/// </summary>
	public static MeshData TakeMeshData(Chunk chunk)
	{
		lock (builtMeshes)
		{
			MeshData result;
			if (builtMeshes.TryGetValue(chunk, out result))
			{
				builtMeshes.Remove(chunk);
			}
			return result;
		}
	}

	private static void AddCube(MeshData d, Chunk chunk, BlockType type, int x, int y, int z)
	{
		Block block = Block.blocks[(byte)type];
		Biome biome = GetBiome(chunk, x, z);
		for (int f = 0; f < 6; f++)
		{
			int nx = x + faceDirs[f, 0], ny = y + faceDirs[f, 1], nz = z + faceDirs[f, 2];
			if (Hides(d, GetNeighbourId(d, chunk, nx, ny, nz)))
			{
				continue;
			}
			// Tinted as in ItemMeshGenerator: every face of a coloured block, else the top only.
			Color tint = block.blockProperty.hasColor || f == Up ? block.ColorMultiplier(biome, type) : Color.white;
			AddFace(d, f, x, y, z, Vector3.zero, Vector3.one, Vector3.zero, Vector3.zero, type, -1, Lit(tint, GetNeighbourLight(d, chunk, nx, ny, nz)), false);
		}
	}

	/// <summary>
	/// A torch: a thin stick standing on the block below (metadata 5) or leaning from a wall
	/// (1 to 4, the wall at -z, +z, +x, -x), its top where BlockTorch puts the flame.
	/// </summary>
	public void AddTorch(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		MeshData d = building;
		int meta = chunk.GetBlockMetaData(x, y, z);
		Vector3 low = Vector3.zero;
		Vector3 high = Vector3.zero;
		float h = 0.625f;
		switch (meta)
		{
		case 1: low = new Vector3(0, 0.2f, -0.4375f); high = new Vector3(0, 0.2f, -0.2f); h = 0.6f; break;
		case 2: low = new Vector3(0, 0.2f, 0.4375f); high = new Vector3(0, 0.2f, 0.2f); h = 0.6f; break;
		case 3: low = new Vector3(0.4375f, 0.2f, 0); high = new Vector3(0.2f, 0.2f, 0); h = 0.6f; break;
		case 4: low = new Vector3(-0.4375f, 0.2f, 0); high = new Vector3(-0.2f, 0.2f, 0); h = 0.6f; break;
		}
		Color32 color = Lit(Color.white, blockLight);
		for (int f = 0; f < 6; f++)
		{
			AddFace(d, f, x, y, z, new Vector3(0.4375f, 0, 0.4375f), new Vector3(0.5625f, h, 0.5625f), low, high, BlockType.Torch, -1, color, false);
		}
	}

	/// <summary>
	/// Wheat: four upright planes in a # pattern, the texture slot by growth stage (metadata).
	/// </summary>
	public void AddWheat(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		MeshData d = building;
		int meta = chunk.GetBlockMetaData(x, y, z);
		Color32 color = Lit(Color.white, blockLight);
		AddFace(d, Right, x, y, z, new Vector3(0.25f, 0, 0), new Vector3(0.25f, 1, 1), Vector3.zero, Vector3.zero, BlockType.Wheat, meta, color, true);
		AddFace(d, Right, x, y, z, new Vector3(0.75f, 0, 0), new Vector3(0.75f, 1, 1), Vector3.zero, Vector3.zero, BlockType.Wheat, meta, color, true);
		AddFace(d, Front, x, y, z, new Vector3(0, 0, 0.25f), new Vector3(1, 1, 0.25f), Vector3.zero, Vector3.zero, BlockType.Wheat, meta, color, true);
		AddFace(d, Front, x, y, z, new Vector3(0, 0, 0.75f), new Vector3(1, 1, 0.75f), Vector3.zero, Vector3.zero, BlockType.Wheat, meta, color, true);
	}

	/// <summary>
	/// A vine: a leaf-tinted plane just off each wall named by a metadata bit (1 +z, 2 -x, 4 -z,
	/// 8 +x), as BlockVine's boxes lie.
	/// </summary>
	public void AddVine(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		MeshData d = building;
		int meta = chunk.GetBlockMetaData(x, y, z);
		Color32 color = Lit(Block.blocks[(byte)BlockType.Vine].ColorMultiplier(GetBiome(chunk, x, z), BlockType.Vine), blockLight);
		if ((meta & 1) != 0)
		{
			AddWallPlane(d, Front, 0.95f, x, y, z, BlockType.Vine, color);
		}
		if ((meta & 2) != 0)
		{
			AddWallPlane(d, Left, 0.05f, x, y, z, BlockType.Vine, color);
		}
		if ((meta & 4) != 0)
		{
			AddWallPlane(d, Back, 0.05f, x, y, z, BlockType.Vine, color);
		}
		if ((meta & 8) != 0)
		{
			AddWallPlane(d, Right, 0.95f, x, y, z, BlockType.Vine, color);
		}
	}

	public void AddLavaStill(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		AddLiquidBox(building, chunk, BlockType.LavaStill, x, y, z, blockLight);
	}

	public void AddLavaFlow(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		AddLiquidBox(building, chunk, BlockType.LavaFlow, x, y, z, blockLight);
	}

	public void AddWaterStill(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		AddLiquidBox(building, chunk, BlockType.WaterStill, x, y, z, blockLight);
	}

	public void AddWaterFlow(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		AddLiquidBox(building, chunk, BlockType.WaterFlow, x, y, z, blockLight);
	}

	/// <summary>
	/// A ladder: a plane just off the wall it hangs on (metadata 1 to 4 as for the torch), or
	/// across the middle (5), as BlockLadder's boxes lie.
	/// </summary>
	public void AddLadder(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		MeshData d = building;
		Color32 color = Lit(Color.white, blockLight);
		switch (chunk.GetBlockMetaData(x, y, z))
		{
		case 1: AddWallPlane(d, Front, 0.05f, x, y, z, BlockType.Ladder, color); break;
		case 2: AddWallPlane(d, Front, 0.95f, x, y, z, BlockType.Ladder, color); break;
		case 3: AddWallPlane(d, Right, 0.95f, x, y, z, BlockType.Ladder, color); break;
		case 4: AddWallPlane(d, Right, 0.05f, x, y, z, BlockType.Ladder, color); break;
		default: AddWallPlane(d, Front, 0.5f, x, y, z, BlockType.Ladder, color); break;
		}
	}

	/// <summary>
	/// A table: the box BlockTable gives for its metadata.
	/// </summary>
	public void AddTable(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		MeshData d = building;
		int meta = chunk.GetBlockMetaData(x, y, z);
		float[] box = Block.blocks[(byte)BlockType.Table].GetAABBOffset(meta >= 0 && meta <= 8 ? meta : 0);
		AddBox(d, x, y, z, new Vector3(box[0], box[1], box[2]), new Vector3(box[3], box[4], box[5]), BlockType.Table, Lit(Color.white, blockLight));
	}

	/// <summary>
	/// A photo: a thin frame on the wall of its metadata (as the ladder), the picture on its sides.
	/// </summary>
	public void AddPhoto(Chunk chunk, int bx, int by, int bz, int x, int y, int z, byte blockLight)
	{
		MeshData d = building;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.one;
		switch (chunk.GetBlockMetaData(x, y, z))
		{
		case 1: max.z = 0.0625f; break;
		case 2: min.z = 0.9375f; break;
		case 3: min.x = 0.9375f; break;
		case 4: max.x = 0.0625f; break;
		default: min.z = 0.46875f; max.z = 0.53125f; break;
		}
		AddBox(d, x, y, z, min, max, BlockType.Photo, Lit(Color.white, blockLight));
	}

	/// <summary>
	/// Two crossed upright planes seen from both sides (plants, lamp), the texture slot given by
	/// metaData, moved a little inside the cell by the LCG so that plants do not stand in rows.
	/// </summary>
	public void AddCrossFace(Chunk chunk, BlockType type, int bx, int by, int bz, int x, int y, int z, byte blockLight, int metaData)
	{
		MeshData d = building;
		Vector2 jitter = LCG.GenerateBlockLocalRandomPos(chunk.chunkX, chunk.chunkZ, x, z) * 0.3f;
		Vector3 o = new Vector3(x + jitter.x, y, z + jitter.y);
		Color32 color = Lit(Block.blocks[(byte)type].ColorMultiplier(GetBiome(chunk, x, z), type), blockLight);
		AddQuad(d, o + new Vector3(0, 0, 0), o + new Vector3(0, 1, 0), o + new Vector3(1, 1, 1), o + new Vector3(1, 0, 1), type, metaData, 0, 0, 1, 1, color, true);
		AddQuad(d, o + new Vector3(0, 0, 1), o + new Vector3(0, 1, 1), o + new Vector3(1, 1, 0), o + new Vector3(1, 0, 0), type, metaData, 0, 0, 1, 1, color, true);
	}

	/// <summary>
	/// A cube cut at the given height (snow); faces against normal blocks are left out.
	/// </summary>
	public void AddVarHeightCube(Chunk chunk, int bx, int by, int bz, int x, int y, int z, BlockType type, float height, byte blockLight)
	{
		MeshData d = building;
		Color32 color = Lit(Block.blocks[(byte)type].ColorMultiplier(GetBiome(chunk, x, z), type), blockLight);
		for (int f = 0; f < 6; f++)
		{
			if ((f != Up || height >= 1) && Hides(d, GetNeighbourId(d, chunk, x + faceDirs[f, 0], y + faceDirs[f, 1], z + faceDirs[f, 2])))
			{
				continue;
			}
			AddFace(d, f, x, y, z, Vector3.zero, new Vector3(1, height, 1), Vector3.zero, Vector3.zero, type, -1, color, false);
		}
	}

	/// <summary>
	/// A flat plane at yOffset above the cell's floor (negative: down into the cell below), with
	/// the block's top texture, seen from both sides when doubleSided.
	/// </summary>
	public void AddPlane(Chunk chunk, int bx, int by, int bz, int x, int y, int z, BlockType type, float yOffset, bool doubleSided, byte blockLight)
	{
		MeshData d = building;
		Color32 color = Lit(Block.blocks[(byte)type].ColorMultiplier(GetBiome(chunk, x, z), type), blockLight);
		AddFace(d, Up, x, y, z, new Vector3(0, yOffset, 0), new Vector3(1, yOffset, 1), Vector3.zero, Vector3.zero, type, -1, color, doubleSided);
	}

	/// <summary>
	/// Settled water.
	/// </summary>
	public void AddLiquid(Chunk chunk, BlockType type, int x, int y, int z, byte blockLight)
	{
		AddLiquidBox(building, chunk, type, x, y, z, blockLight);
	}

	/// <summary>
	/// A liquid cell: its surface lies at 0.9 of the cell for a full liquid (settled water and
	/// strength 5), lower for weaker flows, and at the top when the same liquid lies above; faces
	/// against normal blocks or the same liquid are left out.
	/// </summary>
	private static void AddLiquidBox(MeshData d, Chunk chunk, BlockType type, int x, int y, int z, byte blockLight)
	{
		float height = 0.9f;
		if (type != BlockType.Water)
		{
			int meta = chunk.GetBlockMetaData(x, y, z);
			height = 0.9f * Mathf.Clamp(meta, 1, 5) / 5f;
		}
		if (IsSameLiquid(type, GetNeighbourId(d, chunk, x, y + 1, z)))
		{
			height = 1;
		}
		Color32 color = Lit(Color.white, blockLight);
		for (int f = 0; f < 6; f++)
		{
			int n = GetNeighbourId(d, chunk, x + faceDirs[f, 0], y + faceDirs[f, 1], z + faceDirs[f, 2]);
			if ((f != Up || height >= 1) && (Hides(d, n) || IsSameLiquid(type, n)))
			{
				continue;
			}
			AddFace(d, f, x, y, z, Vector3.zero, new Vector3(1, height, 1), Vector3.zero, Vector3.zero, type, -1, color, false);
		}
	}

	private static bool IsSameLiquid(BlockType type, int id)
	{
		bool lava = type == BlockType.LavaStill || type == BlockType.LavaFlow;
		if (lava)
		{
			return id == (int)BlockType.LavaStill || id == (int)BlockType.LavaFlow;
		}
		return id == (int)BlockType.Water || id == (int)BlockType.WaterStill || id == (int)BlockType.WaterFlow;
	}

	// An upright plane seen from both sides, at offset along the axis of the face.
	private static void AddWallPlane(MeshData d, int face, float offset, int x, int y, int z, BlockType type, Color32 color)
	{
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.one;
		if (face == Front || face == Back)
		{
			min.z = max.z = offset;
		}
		else
		{
			min.x = max.x = offset;
		}
		AddFace(d, face, x, y, z, min, max, Vector3.zero, Vector3.zero, type, -1, color, true);
	}

	private static void AddBox(MeshData d, int x, int y, int z, Vector3 min, Vector3 max, BlockType type, Color32 color)
	{
		for (int f = 0; f < 6; f++)
		{
			AddFace(d, f, x, y, z, min, max, Vector3.zero, Vector3.zero, type, -1, color, false);
		}
	}

	/// <summary>
	/// One face of the box min..max in the cell at x, y, z; the corners at the bottom move by low,
	/// those at the top by high (a leaning torch). The texture part follows the box's extent.
	/// slot -1 picks the face's usual slot (top, side, bottom, or front and back).
	/// </summary>
	private static void AddFace(MeshData d, int face, int x, int y, int z, Vector3 min, Vector3 max, Vector3 low, Vector3 high, BlockType type, int slot, Color32 color, bool doubleSided)
	{
		if (slot < 0)
		{
			bool hasFront = Block.HasFrontFace(type);
			slot = face == Up ? (int)BlockFace.Up : face == Bottom ? (int)BlockFace.Bottom : face == Front && hasFront ? (int)BlockFace.Front : face == Back && hasFront ? (int)BlockFace.Back : (int)BlockFace.Side;
		}
		int[] c = faceCorners[face];
		Vector3[] p = new Vector3[4];
		for (int i = 0; i < 4; i++)
		{
			p[i] = new Vector3(x + (c[i * 3] == 0 ? min.x : max.x), y + (c[i * 3 + 1] == 0 ? min.y : max.y), z + (c[i * 3 + 2] == 0 ? min.z : max.z)) + (c[i * 3 + 1] == 0 ? low : high);
		}
		float u0, v0, u1, v1;
		switch (face)
		{
		case Up: u0 = min.x; u1 = max.x; v0 = min.z; v1 = max.z; break;
		case Bottom: u0 = min.x; u1 = max.x; v0 = 1 - max.z; v1 = 1 - min.z; break;
		case Front: u0 = 1 - max.x; u1 = 1 - min.x; v0 = min.y; v1 = max.y; break;
		case Back: u0 = min.x; u1 = max.x; v0 = min.y; v1 = max.y; break;
		case Left: u0 = 1 - max.z; u1 = 1 - min.z; v0 = min.y; v1 = max.y; break;
		default: u0 = min.z; u1 = max.z; v0 = min.y; v1 = max.y; break;
		}
		AddQuad(d, p[0], p[1], p[2], p[3], type, slot, u0, v0, u1, v1, color, doubleSided);
	}

	/// <summary>
	/// A quad of the corners p0 to p3 (clockwise seen from its front, p0 at the texture's lower
	/// left) showing the part u0..u1, v0..v1 of the block's texture slot. Types without a
	/// material add nothing.
	/// </summary>
	private static void AddQuad(MeshData d, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, BlockType type, int slot, float u0, float v0, float u1, float v1, Color32 color, bool doubleSided)
	{
		BlockMaterial material = BlockMaterialController.blockMaterials[(byte)type];
		if (material == null)
		{
			return;
		}
		// Doors and beds have no front or back slot: they show their side there.
		if (slot >= material.uvs.Length)
		{
			slot = Mathf.Min(slot >= (int)BlockFace.Front ? (int)BlockFace.Side : slot, material.uvs.Length - 1);
		}
		int atlas = material.textureIndexs[slot];
		Rect uv = BlockMaterialController.GetUVRect(type, slot);
		// 0.001 inside the atlas rect, as ItemMeshGenerator does, so that the next tile does not bleed in.
		float x = uv.x + 0.001f, y = uv.y + 0.001f, w = uv.width - 0.002f, h = uv.height - 0.002f;
		int index = d.vertices.Count;
		d.vertices.Add(p0);
		d.vertices.Add(p1);
		d.vertices.Add(p2);
		d.vertices.Add(p3);
		d.uv.Add(new Vector2(x + w * u0, y + h * v0));
		d.uv.Add(new Vector2(x + w * u0, y + h * v1));
		d.uv.Add(new Vector2(x + w * u1, y + h * v1));
		d.uv.Add(new Vector2(x + w * u1, y + h * v0));
		for (int i = 0; i < 4; i++)
		{
			d.colors.Add(color);
		}
		while (d.triangles.Count <= atlas)
		{
			d.triangles.Add(new List<int>());
		}
		List<int> triangles = d.triangles[atlas];
		triangles.Add(index);
		triangles.Add(index + 1);
		triangles.Add(index + 2);
		triangles.Add(index + 2);
		triangles.Add(index + 3);
		triangles.Add(index);
		if (doubleSided)
		{
			triangles.Add(index);
			triangles.Add(index + 3);
			triangles.Add(index + 2);
			triangles.Add(index + 2);
			triangles.Add(index + 1);
			triangles.Add(index);
		}
	}

	private static Color32 Lit(Color tint, byte light)
	{
		float brightness = World.lightValue[light & 15];
		return new Color(tint.r * brightness, tint.g * brightness, tint.b * brightness, 1);
	}

	private static Biome GetBiome(Chunk chunk, int x, int z)
	{
		int id = chunk.GetBiomeAt(x, z);
		return id < Biome.biomeList.Length && Biome.biomeList[id] != null ? Biome.biomeList[id] : Biome.plain;
	}

	// Whether a neighbour hides the face next to it: a normal cube, or outside the loaded map
	// (-1), where no one looks.
	private static bool Hides(MeshData d, int id)
	{
		return id < 0 || d.solid[id];
	}

	// The block id next to the cell (x, y, z may lie one step outside the chunk): -1 below the
	// world or outside the loaded map, air above it.
	private static int GetNeighbourId(MeshData d, Chunk chunk, int x, int y, int z)
	{
		if (y < 0)
		{
			return -1;
		}
		if (y >= 128)
		{
			return 0;
		}
		chunk = GetNeighbourChunk(d, chunk, ref x, ref z);
		return chunk == null ? -1 : chunk.blockIds[x * 2048 + y * 16 + z];
	}

	// The chunk holding a cell one step outside this one, with x and z made local to it.
	private static Chunk GetNeighbourChunk(MeshData d, Chunk chunk, ref int x, ref int z)
	{
		if (x < 0)
		{
			x += 16;
			return d.around[0];
		}
		if (x > 15)
		{
			x -= 16;
			return d.around[1];
		}
		if (z < 0)
		{
			z += 16;
			return d.around[2];
		}
		if (z > 15)
		{
			z -= 16;
			return d.around[3];
		}
		return chunk;
	}

	private static byte GetNeighbourLight(MeshData d, Chunk chunk, int x, int y, int z)
	{
		if (y >= 128)
		{
			return 15;
		}
		chunk = GetNeighbourChunk(d, chunk, ref x, ref z);
		return chunk == null ? (byte)15 : chunk.GetLightValue(x, y, z);
	}
}
