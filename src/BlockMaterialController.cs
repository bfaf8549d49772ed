/*
 * Builds a static lookup from each block type to the atlas rectangles used to texture it, and
 * returns those rectangles on request. The static init fills blockMaterials with one BlockMaterial
 * per registered type by calling SetBlock. SetBlock resolves every index against the atlasList of
 * the component instance, so init only works once that instance is reachable, and Awake calls it
 * after base.Awake(). A static flag lets init run its body at most once per process; later calls
 * return at once. GetUVRect then reads the table and picks at random between two leaf rectangles.
 */
using UnityEngine;
using System;

public class BlockMaterialController: MonoInstance<BlockMaterialController>
{
	/// <summary>
	/// Indexed by the textureIndex given to SetBlock; each atlas's uv array is then indexed by the
	/// per-entry uv indices. Both indices must be in range, or SetBlock throws while init is
	/// running.
	/// </summary>
	public AtlasTexture[] atlasList;
	public Material[] materials;
	public Material[] fallMaterials;
	/// <summary>
	/// Static, so it outlives any single component; once set, a later Awake does not rebuild the
	/// table, even if the new instance carries different atlases.
	/// </summary>
	private static bool hasInit = false;
	public int materialCount;
	/// <summary>
	/// One slot per block type value, sized Block.MAX_COUNT; a type never passed to SetBlock keeps
	/// a null slot.
	/// </summary>
	public static BlockMaterial[] blockMaterials = new BlockMaterial[Block.MAX_COUNT];

	public BlockTexturePacker texturePacker;
	/// <summary>
	/// Only created inside init, so GetUVRect must not run before init has.
	/// </summary>
	private static System.Random random;
	void Awake()
	{
		// Comes before init, because init reaches the atlases through the shared instance.
		base.Awake();
		init();
	}


	public static void init(){
		if(!hasInit){
			hasInit = true;
			random = new System.Random();
			// Each call names the type, one atlas index shared by all its entries, and then one uv
			// index per entry. Here the type gets three rectangles, taken in order from
			// atlasList[2].uv[3], uv[4] and uv[11].
			SetBlock(BlockType.GrassLand,2,3,4,11);
			SetBlock(BlockType.FarmLand,2,16,11,11,17);
			SetBlock(BlockType.Dirt,2,11,11,11);
			// new int[3] passes three zeros, so all three entries use uv[0] of the given atlas.
			SetBlock(BlockType.Water,1,new int[3]);
			SetBlock(BlockType.Leaves,2,29,10,30);
			SetBlock(BlockType.CorrodedLeaves,2,10,10,10);
			SetBlock(BlockType.Stone,8,47,47,47);
			SetBlock(BlockType.RedBrick,2,22,22,22);
			SetBlock(BlockType.GreyBrick,2,22,22,22);
			SetBlock(BlockType.Wood,2,5,6,5);
			SetBlock(BlockType.Sand,2,7,7,7);
			SetBlock(BlockType.Snow,2,12,12,12);
			SetBlock(BlockType.SolidSnow,2,12,12,12);
			SetBlock(BlockType.Cactus,2,0,1,2);
			SetBlock(BlockType.Ladder,0,1,1,1);
			SetBlock(BlockType.Grass,0,new int[3]);
			SetBlock(BlockType.Fence,2,23,23,23);
			SetBlock(BlockType.Torch,2,15,14,23);
			SetBlock(BlockType.Fire,3,new int[3]);
			SetBlock(BlockType.Wheat,0,2,3,4,5,6);
			SetBlock(BlockType.WaterFlow,4,new int[3]);
			SetBlock(BlockType.WaterStill,1,new int[3]);
			SetBlock(BlockType.Glass,5,new int[3]);
			SetBlock(BlockType.HintStone,5,1,1,1);
			SetBlock(BlockType.HintPortal,5,2,2,2);
			SetBlock(BlockType.HintPortalBase,5,3,3,3);
			SetBlock(BlockType.LavaFlow,6,new int[3]);
			SetBlock(BlockType.LavaStill,6,new int[3]);
			SetBlock(BlockType.BedRock,2,8,8,8);
			SetBlock(BlockType.Ice,2,12,13,11);
			SetBlock(BlockType.SandStone,2,7,7,7);
			SetBlock(BlockType.Flower,0,10,10,10);
			SetBlock(BlockType.Mushroom,0,11,11,11);
			SetBlock(BlockType.WaterLily,0,12,12,12);
			SetBlock(BlockType.WaterLilyPad,0,13,13,13);
			SetBlock(BlockType.Vine,0,14,14,14);
			SetBlock(BlockType.Sunflower,0,27,27,27);
			SetBlock(BlockType.Clove,0,23,23,23);
			SetBlock(BlockType.Carnation,0,24,24,24);
			SetBlock(BlockType.Reed,0,25,25,25);
			SetBlock(BlockType.Rose,0,26,26,26);
			SetBlock(BlockType.LightFlower,0,32,32,32);
			SetBlock(BlockType.MagicCrystal,2,18,18,18);
			SetBlock(BlockType.DarkIron,2,19,19,19);
			SetBlock(BlockType.Gold,2,20,20,20);
			SetBlock(BlockType.Amethyst,2,21,21,21);
			// Entry counts differ by type: this one gets five rectangles and the next two get six.
			// Which uvIdx values GetUVRect accepts therefore depends on how each type is
			// registered here.
			SetBlock(BlockType.CraftingTable,7,new int[]{0,1,0,2,1});
			SetBlock(BlockType.Furnance,7,new int[]{3,4,3,5,4,6});
			SetBlock(BlockType.Oven,7,new int[]{19,20,19,21,20,22});
			SetBlock(BlockType.Portal,7,11,11,11);
			SetBlock(BlockType.PortalBoss,7,11,11,11);
			SetBlock(BlockType.PortalBase,7,12,12,12,13);
			SetBlock(BlockType.Chest,7,15,16,15,17,18);
			SetBlock(BlockType.WoodDoorTop,0,29,28,29);
			SetBlock(BlockType.WoodDoor,0,29,30,29);
			SetBlock(BlockType.IronDoorTop,0,9,15,9);
			SetBlock(BlockType.IronDoor,0,9,31,9);
			SetBlock(BlockType.FenceGate,2,23,23,23);
			SetBlock(BlockType.WoodPlank,7,14,14,14);
			SetBlock(BlockType.BedHead,0,16,17,20);
			SetBlock(BlockType.BedFeet,0,18,19,20);
			SetBlock(BlockType.Sapling,0,7,7,7);
			SetBlock(BlockType.Sugarbeet,0,33,34,8);
			// Only two entries, so GetUVRect accepts only uvIdx 0 or 1 for this type.
			SetBlock(BlockType.BerryTree,0,21,22);

			//新木头
			SetBlock(BlockType.WhiteWood,2,24,24,24);
			SetBlock(BlockType.YellowWood,2,24,24,24);
			SetBlock(BlockType.RedWood,2,24,24,24);
			SetBlock(BlockType.GreenWood,2,24,24,24);
			SetBlock(BlockType.BlueWood,2,24,24,24);
			SetBlock(BlockType.PurpleWood,2,24,24,24);
			SetBlock(BlockType.BlackWood,2,24,24,24);
			SetBlock(BlockType.OrangeWood,2,24,24,24);
			SetBlock(BlockType.CorrodedDirt,2,27,28,28);
			SetBlock(BlockType.CorrodedDirtLight,2,26,26,26);
			SetBlock(BlockType.CorrodedDirtSurface,2,27,25,28);
			//新增木头1~127
			SetBlock(BlockType.New_Wood_1,11,7,3,3);
			SetBlock(BlockType.New_Wood_2,11,6,2,2);
			SetBlock(BlockType.New_Wood_3,11,5,1,1);
			SetBlock(BlockType.New_Wood_4,11,15,11,11);
			SetBlock(BlockType.New_Wood_5,8,58,58,58);
			SetBlock(BlockType.New_Wood_6,11,14,10,10);
			SetBlock(BlockType.New_Wood_7,8,2,2,2);
			SetBlock(BlockType.New_Wood_8,11,13,9,9);
			SetBlock(BlockType.New_Wood_9,8,57,57,57);
			SetBlock(BlockType.New_Wood_10,8,24,24,24);
			SetBlock(BlockType.New_Wood_11,11,new int[3]);
			SetBlock(BlockType.New_Wood_12,8,33,33,33);
			SetBlock(BlockType.New_Wood_13,11,4,4,4);
			SetBlock(BlockType.New_Wood_14,8,18,18,18);
			SetBlock(BlockType.New_Wood_15,11,8,8,8);
			SetBlock(BlockType.New_Wood_16,8,27,27,27);
			SetBlock(BlockType.New_Wood_17,11,12,12,12);
			SetBlock(BlockType.New_Wood_18,11,16,16,16);
			SetBlock(BlockType.New_Wood_19,11,17,17,17);
			SetBlock(BlockType.New_Wood_20,11,18,18,18);
			SetBlock(BlockType.New_Wood_21,8,21,21,21);
			SetBlock(BlockType.New_Wood_22,11,19,19,19);
			SetBlock(BlockType.New_Wood_23,8,51,51,51);
			SetBlock(BlockType.New_Wood_24,8,23,23,23);
			SetBlock(BlockType.New_Wood_25,8,24,24,24);
			SetBlock(BlockType.New_Wood_26,8,8,8,8);
			SetBlock(BlockType.New_Wood_27,8,new int[3]);
			SetBlock(BlockType.New_Wood_28,8,27,27,27);
			SetBlock(BlockType.New_Wood_29,8,28,28,28);
			SetBlock(BlockType.New_Wood_30,8,34,34,34);
			SetBlock(BlockType.New_Wood_31,8,59,59,59);
			SetBlock(BlockType.New_Wood_32,8,35,35,35);
			SetBlock(BlockType.New_Wood_33,8,32,32,32);
			SetBlock(BlockType.New_Wood_34,8,32,32,32);
			SetBlock(BlockType.New_Wood_35,8,16,16,16);
			SetBlock(BlockType.New_Wood_36,8,35,35,35);
			SetBlock(BlockType.New_Wood_37,8,19,19,19);
			SetBlock(BlockType.New_Wood_38,8,37,37,37);
			SetBlock(BlockType.New_Wood_39,8,10,10,10);
			SetBlock(BlockType.New_Wood_40,8,43,43,43);
			SetBlock(BlockType.New_Wood_41,8,40,40,40);
			SetBlock(BlockType.New_Wood_42,8,41,41,41);
			SetBlock(BlockType.New_Wood_43,8,40,40,40);
			SetBlock(BlockType.New_Wood_44,8,43,43,43);
			SetBlock(BlockType.New_Wood_45,8,9,9,9);
			SetBlock(BlockType.New_Wood_46,8,42,42,42);
			SetBlock(BlockType.New_Wood_47,8,25,25,25);
			SetBlock(BlockType.New_Wood_48,8,47,47,47);
			SetBlock(BlockType.New_Wood_49,8,48,48,48);
			SetBlock(BlockType.New_Wood_50,8,48,48,48);
			SetBlock(BlockType.New_Wood_51,8,50,50,50);
			SetBlock(BlockType.New_Wood_52,8,51,51,51);
			SetBlock(BlockType.New_Wood_53,8,52,52,52);
			SetBlock(BlockType.New_Wood_54,8,50,50,50);
			SetBlock(BlockType.New_Wood_55,8,54,54,54);
			SetBlock(BlockType.New_Wood_56,8,55,55,55);
			SetBlock(BlockType.New_Wood_57,8,56,56,56);
			SetBlock(BlockType.New_Wood_58,8,57,57,57);
			SetBlock(BlockType.New_Wood_59,8,58,58,58);
			SetBlock(BlockType.New_Wood_60,8,49,49,49);
			SetBlock(BlockType.New_Wood_61,8,17,17,17);
			SetBlock(BlockType.New_Wood_62,8,61,61,61);
			SetBlock(BlockType.New_Wood_63,8,62,62,62);
			SetBlock(BlockType.New_Wood_64,8,63,63,63);
			SetBlock(BlockType.New_Wood_65,9,new int[3]);
			SetBlock(BlockType.New_Wood_66,8,4,4,4);
			SetBlock(BlockType.New_Wood_67,9,2,2,2);
			SetBlock(BlockType.New_Wood_68,9,3,3,3);
			SetBlock(BlockType.New_Wood_69,9,4,4,4);
			SetBlock(BlockType.New_Wood_70,9,5,5,5);
			SetBlock(BlockType.New_Wood_71,9,6,6,6);
			SetBlock(BlockType.New_Wood_72,9,7,7,7);
			SetBlock(BlockType.New_Wood_73,8,44,44,44);
			SetBlock(BlockType.New_Wood_74,9,9,9,9);
			SetBlock(BlockType.New_Wood_75,9,10,10,10);
			SetBlock(BlockType.New_Wood_76,9,11,11,11);
			SetBlock(BlockType.New_Wood_77,8,46,38,38);
			SetBlock(BlockType.New_Wood_78,8,30,22,22);
			SetBlock(BlockType.New_Wood_79,9,14,14,14);
			SetBlock(BlockType.New_Wood_80,9,15,15,15);
			SetBlock(BlockType.New_Wood_81,8,52,52,52);
			SetBlock(BlockType.New_Wood_82,8,20,20,20);
			SetBlock(BlockType.New_Wood_83,8,12,12,12);
			SetBlock(BlockType.New_Wood_84,8,29,29,29);
			SetBlock(BlockType.New_Wood_85,9,20,20,20);
			SetBlock(BlockType.New_Wood_86,9,21,21,21);
			SetBlock(BlockType.New_Wood_87,8,31,31,31);
			SetBlock(BlockType.New_Wood_88,9,23,23,23);
			SetBlock(BlockType.New_Wood_89,9,24,24,24);
			SetBlock(BlockType.New_Wood_90,9,25,25,25);
			SetBlock(BlockType.New_Wood_91,9,26,26,26);
			SetBlock(BlockType.New_Wood_92,9,27,27,27);
			SetBlock(BlockType.New_Wood_93,8,62,54,54);
			SetBlock(BlockType.New_Wood_94,9,29,29,29);
			SetBlock(BlockType.New_Wood_95,9,30,30,30);
			SetBlock(BlockType.New_Wood_96,9,31,31,31);
			SetBlock(BlockType.New_Wood_97,9,32,32,32);
			SetBlock(BlockType.New_Wood_98,9,33,33,33);
			SetBlock(BlockType.New_Wood_99,9,34,34,34);
			SetBlock(BlockType.New_Wood_100,8,37,37,37);
			SetBlock(BlockType.New_Wood_101,9,36,36,36);
			SetBlock(BlockType.New_Wood_102,8,14,14,14);
			SetBlock(BlockType.New_Wood_103,8,56,56,56);
			SetBlock(BlockType.New_Wood_104,8,55,55,55);
			SetBlock(BlockType.New_Wood_105,8,60,60,60);
			SetBlock(BlockType.New_Wood_106,8,28,28,28);
			SetBlock(BlockType.New_Wood_107,9,42,42,42);
			SetBlock(BlockType.New_Wood_108,9,43,43,43);
			SetBlock(BlockType.New_Wood_109,8,5,5,5);
			SetBlock(BlockType.New_Wood_110,8,6,63,63);
			SetBlock(BlockType.New_Wood_111,9,46,46,46);
			SetBlock(BlockType.New_Wood_112,9,47,47,47);
			SetBlock(BlockType.New_Wood_113,8,3,3,3);
			SetBlock(BlockType.New_Wood_114,8,36,36,36);
			SetBlock(BlockType.New_Wood_115,8,53,53,53);
			SetBlock(BlockType.New_Wood_116,8,45,45,45);
			SetBlock(BlockType.New_Wood_117,9,52,52,52);
			SetBlock(BlockType.New_Wood_118,9,53,53,53);
			SetBlock(BlockType.New_Wood_119,9,54,54,54);
			SetBlock(BlockType.New_Wood_120,9,55,55,55);
			SetBlock(BlockType.New_Wood_121,8,11,11,11);
			SetBlock(BlockType.New_Wood_122,9,57,57,57);
			SetBlock(BlockType.New_Wood_123,8,61,61,61);
			SetBlock(BlockType.New_Wood_124,9,59,59,59);
			SetBlock(BlockType.New_Wood_125,8,13,13,13);
			SetBlock(BlockType.New_Wood_126,9,61,61,61);
			SetBlock(BlockType.New_Wood_126,9,62,62,62);
			SetBlock(BlockType.New_Wood_127,9,63,63,63);

			SetBlock(BlockType.Table,10,3,7,3);
			SetBlock(BlockType.Chair,10,3,7,3);
			SetBlock(BlockType.Clock,10,19,15,19);
			SetBlock(BlockType.Photo,10,19,11,19);
			SetBlock(BlockType.Lamp,0,35,35,35);
		}
	}


	/// <summary>
	/// Builds one BlockMaterial whose entry count equals the number of uv indices, with every entry
	/// drawn from the same atlas.
	/// </summary>
	private static void SetBlock(BlockType type , int textureIndex , params int[] uvIndexs){
		BlockMaterial mat = new BlockMaterial(uvIndexs.Length);
		mat.textureIndexs = new int[uvIndexs.Length];
		mat.uvs = new Rect[uvIndexs.Length];
		for(int i = 0;i<mat.textureIndexs.Length;i++){
			// Every entry records the same atlas index, because each call takes a single
			// textureIndex.
			mat.textureIndexs[i] = textureIndex;
		}

		// Reads the atlases through the component instance, so a call made while no instance is
		// set fails here.
		var atlasList = MonoInstance<BlockMaterialController>.instance.atlasList;
		for(int i =0;i<mat.uvs.Length;i++){
			// Rect is a struct, so the rectangle is copied at registration; later edits to an
			// atlas's uv array do not reach the table, and hasInit stops init from running again.
			mat.uvs[i] = atlasList[mat.textureIndexs[i]].uv[uvIndexs[i]];
		}
		// The slot is the type's value cast to byte; registering the same type a second time
		// replaces the earlier entry.
		blockMaterials[(byte)type] = mat;
	}

	/// <summary>
	/// Returns the stored rectangle at uvIdx for the type. uvIdx must be below the entry count set
	/// in init, and a type that was never registered has a null slot.
	/// </summary>
	public static  Rect GetUVRect(BlockType _type , int uvIdx){
		if(_type == BlockType.Leaves){//叶子的贴图有两张，随机显示其中一张
			int r = random.Next();
			// Example: Leaves is registered with uv indices 29, 10 and 30 on atlas 2. A request
			// for uvIdx 1 with an even random value, say 6, returns the rectangle from uv[29]
			// instead of uv[10], while odd values keep uv[10]. Other uvIdx values are never
			// swapped.
			if(uvIdx == 1 && r%2==0){//除2的余数为0使用另一张贴图
				uvIdx = 0;
			}
		}
		var blockM = blockMaterials[(byte)_type];
		
		return blockM.uvs[uvIdx];
	}

	
}
