/*
 * Builds meshes that show an item: a textured, tinted cube for a block type, or a single textured
 * quad for a flat item. The vertex, index, UV and color lists are fields shared by every call.
 * Each entry method clears them, fills them through GenFace, copies them into a new Mesh and
 * assigns that mesh to the MeshFilter. Block UVs come from BlockMaterialController; item UVs come
 * from ItemMaterialController, whose InitializeIndex must have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemMeshGenerator
{
    public enum PlaneType
    {
        Small,
        Normal,
    }

    private int blockGenIndex = 0;
    private List<Color32> blockColors = new List<Color32>();
    private List<int> blockIndices = new List<int>();

    /// <summary>
    /// Corners of a unit cube centred on the origin: indices 0 to 3 lie on z = -0.5 and indices 4
    /// to 7 on z = 0.5.
    /// </summary>
    private Vector3[] blockPosList = new Vector3[]
	{ 
		new Vector3(-0.5f,-0.5f,-0.5f),new Vector3(-0.5f,0.5f,-0.5f), new Vector3(0.5f,0.5f,-0.5f),new Vector3(0.5f,-0.5f,-0.5f),
		new Vector3(-0.5f,-0.5f,0.5f),new Vector3(-0.5f,0.5f,0.5f),new Vector3(0.5f,0.5f,0.5f),new Vector3(0.5f,-0.5f,0.5f)
	};

    private List<Vector2> blockUVs = new List<Vector2>();

    private List<Vector3> blockVertices = new List<Vector3>();

    /// <summary>
    /// Flat quads in the z = 0 plane, 0.5 units wide here and 0.25 for the small one, with corners
    /// in the order (-,-), (-,+), (+,+), (+,-).
    /// </summary>
    private Vector3[] planePosList = new Vector3[]
    { 
        new Vector3(-0.25f,-0.25f,0),new Vector3(-0.25f,0.25f,0),new Vector3(0.25f,0.25f,0),new Vector3(0.25f,-0.25f,0)
    };
    private Vector3[] smallPlanePosList = new Vector3[]
    { 
        new Vector3(-0.125f,-0.125f,0),new Vector3(-0.125f,0.125f,0),new Vector3(0.125f,0.125f,0),new Vector3(0.125f,-0.125f,0)
    };

    /// <summary>
    /// 方块模型
    /// </summary>
    /// <param name="blockType"></param>
    /// <param name="meshFilter"></param>
    public void GenBlockMesh(BlockType blockType, MeshFilter meshFilter)
    {
        // Clears the shared lists and resets the vertex offset, then adds the faces in order: the
        // z = 0.5 face, the z = -0.5 face, the two x faces, the top and the bottom.
        Mesh mesh = new Mesh();
        blockIndices.Clear();
        blockVertices.Clear();
        blockUVs.Clear();
        blockColors.Clear();
        blockGenIndex = 0;
        // The two z faces use the Front and Back textures only when the block has a front face;
        // otherwise they show the side texture, like the x faces.
        GenFace(blockPosList[7], blockPosList[6], blockPosList[5], blockPosList[4], blockType, Block.HasFrontFace(blockType) ? BlockFace.Front : BlockFace.Side);
        GenFace(blockPosList[0], blockPosList[1], blockPosList[2], blockPosList[3], blockType, Block.HasFrontFace(blockType) ? BlockFace.Back : BlockFace.Side);
        GenFace(blockPosList[4], blockPosList[5], blockPosList[1], blockPosList[0], blockType, BlockFace.Side);
        GenFace(blockPosList[3], blockPosList[2], blockPosList[6], blockPosList[7], blockType, BlockFace.Side);
        GenFace(blockPosList[1], blockPosList[5], blockPosList[6], blockPosList[2], blockType, BlockFace.Up);
        GenFace(blockPosList[4], blockPosList[0], blockPosList[3], blockPosList[7], blockType, BlockFace.Bottom);
        mesh.vertices = blockVertices.ToArray();
        mesh.triangles = blockIndices.ToArray();
        mesh.uv = blockUVs.ToArray();
        mesh.colors32 = blockColors.ToArray();
        meshFilter.mesh = mesh;
        // The renderer material is taken from fallMaterials, chosen by the first texture index of
        // the block's material entry.
        int matIndex = BlockMaterialController.blockMaterials[(byte)blockType].textureIndexs[0];
        meshFilter.renderer.material = MonoInstance<BlockMaterialController>.instance.fallMaterials[matIndex];
    }
    /// <summary>
    /// 物品模型的一个面
    /// </summary>
    /// <param name="pos1"></param>
    /// <param name="pos2"></param>
    /// <param name="pos3"></param>
    /// <param name="pos4"></param>
    /// <param name="itemID"></param>
    public void GenFace(Vector3 pos1, Vector3 pos2, Vector3 pos3, Vector3 pos4, int itemID)
    {
        blockVertices.Add(pos1);
        blockVertices.Add(pos2);
        blockVertices.Add(pos3);
        blockVertices.Add(pos4);

        // These indices are absolute rather than offset, so this overload only works for a mesh
        // that holds this one quad, which is how GenPlaneMesh uses it.
        blockIndices.Add(0);
        blockIndices.Add(3);
        blockIndices.Add(2);

        blockIndices.Add(2);
        blockIndices.Add(1);
        blockIndices.Add(0);
        // The item id must have a UV entry, because an index of -1 from itemUVIndex falls outside
        // itemUVArray.
        Rect uv = MonoInstance<ItemMaterialController>.instance.itemUVArray[MonoInstance<ItemMaterialController>.instance.itemUVIndex[itemID]].uv;

        // Each corner sits 0.001 inside the atlas cell so sampling does not reach the neighbouring
        // cell; a cell at x 0.25 with width 0.125 gives u from 0.251 to 0.374.
        blockUVs.Add(new Vector2(uv.x + 0.001f, uv.y + 0.001f));
        blockUVs.Add(new Vector2(uv.x + 0.001f, uv.y + uv.height - 0.001f));
        blockUVs.Add(new Vector2(uv.x + uv.width - 0.001f, uv.y + uv.height - 0.001f));
        blockUVs.Add(new Vector2(uv.x + uv.width - 0.001f, uv.y + 0.001f));
    }
    /// <summary>
    /// Adds a face only when the block type has a material entry; otherwise the face is skipped and
    /// blockGenIndex does not move, so the cube lacks that face.
    /// </summary>
    private void GenFace(Vector3 pos1, Vector3 pos2, Vector3 pos3, Vector3 pos4, BlockType blockType, BlockFace blockFace)
    {
        if (BlockMaterialController.blockMaterials[(byte)blockType] != null)
        {
            blockVertices.Add(pos1);
            blockVertices.Add(pos2);
            blockVertices.Add(pos3);
            blockVertices.Add(pos4);

            // The top face, and every face of a block with hasColor set, is tinted with the
            // block's colour for the plain biome; other faces get white, which leaves the texture
            // unchanged.
            if (Block.blocks[(byte)blockType].blockProperty.hasColor || blockFace == BlockFace.Up)
            {
                blockColors.Add(Block.blocks[(byte)blockType].ColorMultiplier(Biome.plain, blockType));
                blockColors.Add(Block.blocks[(byte)blockType].ColorMultiplier(Biome.plain, blockType));
                blockColors.Add(Block.blocks[(byte)blockType].ColorMultiplier(Biome.plain, blockType));
                blockColors.Add(Block.blocks[(byte)blockType].ColorMultiplier(Biome.plain, blockType));
            }
            else
            {
                blockColors.Add(Color.white);
                blockColors.Add(Color.white);
                blockColors.Add(Color.white);
                blockColors.Add(Color.white);
            }

            // blockGenIndex counts the vertices already added, so after two faces it is 8 and this
            // face's triangles use vertices 8 to 11.
            blockIndices.Add(blockGenIndex);
            blockIndices.Add(blockGenIndex + 1);
            blockIndices.Add(blockGenIndex + 2);

            blockIndices.Add(blockGenIndex + 2);
            blockIndices.Add(blockGenIndex + 3);
            blockIndices.Add(blockGenIndex);

            Rect uv;
            // A face index beyond the block's UV list falls back to the first UV of material entry
            // 6.
            if ((byte)blockFace < BlockMaterialController.blockMaterials[(byte)blockType].uvs.Length)
            {
                uv = BlockMaterialController.GetUVRect(blockType, (byte)blockFace);
            }
            else
            {
                uv = BlockMaterialController.blockMaterials[6].uvs[0];
            }
            blockUVs.Add(new Vector2(uv.x + 0.001f, uv.y + 0.001f));
            blockUVs.Add(new Vector2(uv.x + 0.001f, uv.y + uv.height - 0.001f));
            blockUVs.Add(new Vector2(uv.x + uv.width - 0.001f, uv.y + uv.height - 0.001f));
            blockUVs.Add(new Vector2(uv.x + uv.width - 0.001f, uv.y + 0.001f));

            blockGenIndex += 4;
        }
    }


    /// <summary>
    /// 物品模型，物品是单面显示
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="meshFilter"></param>
    /// <param name="planeType"></param>
    public void GenPlaneMesh(int itemID, MeshFilter meshFilter, PlaneType planeType)
    {
        // Rebuilds only the vertices, indices and UVs; the colour list and blockGenIndex are
        // neither cleared nor used here, and the renderer material is left unchanged.
        Mesh mesh = new Mesh();
        blockIndices.Clear();
        blockVertices.Clear();
        blockUVs.Clear();
        if (planeType == PlaneType.Normal)
        {
            GenFace(planePosList[0], planePosList[1], planePosList[2], planePosList[3], itemID);
        }
        else
        {
            GenFace(smallPlanePosList[0], smallPlanePosList[1], smallPlanePosList[2], smallPlanePosList[3], itemID);
        }

        mesh.vertices = blockVertices.ToArray();
        mesh.triangles = blockIndices.ToArray();
        mesh.uv = blockUVs.ToArray();
        meshFilter.mesh = mesh;
    }
}
