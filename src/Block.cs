/*
 * Keeps one shared instance of each block kind in a 256-slot table indexed by the kind's byte id,
 * and gives the default behaviour that subclasses override. The static constructor builds every
 * instance. Each instance registers itself under its id as it is built, and a second instance with
 * an id already in the table is logged and left out. InitBlockPropertys then attaches a
 * BlockProperty to each registered slot, and InitializeAllBlocks fills every still-empty slot with
 * the air block. The getters that read blockProperty depend on InitBlockPropertys having run
 * first.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Diagnostics;

public partial class Block {
	/// <summary>
	/// Per-kind settings shared by every placed copy of a block kind. A property object does not
	/// exist on its own: it becomes the kind's settings the moment it is built, by writing itself
	/// into the table slot for the given id.
	/// </summary>
	public class BlockProperty {
		/// <summary>
		/// Neither constructor has a parameter for isOpaqueCube, selfLight, isTranslucent,
		/// isLiquid, isSolid or needUpdateTick, so they keep their language defaults (false or 0)
		/// unless code assigns them directly.
		/// </summary>
		public bool isOpaqueCube;
		/// <summary>
		/// Set from the last argument of the ten-argument constructor. In InitBlockPropertys, for
		/// example, leaves, the bricks, the coloured woods and each numbered wood pass true, while
		/// dirt and stone pass false.
		/// </summary>
		public bool hasColor;
		/// <summary>
		/// Returned by GetSelfLight. No constructor sets it, so it is 0 until something assigns it.
		/// </summary>
		public float selfLight;
		/// <summary>
		/// Returned by GetBlockHardness. InitBlockPropertys uses values from 0 up to 100, plus -1
		/// for bedrock and portalBoss.
		/// </summary>
		public float blockHardness;
		public bool canBurn;
		public bool isReplaceable;
		public bool isTranslucent;
		public bool isLiquid;
		public bool isSolid;
		/// <summary>
		/// Returned by NeedSpecifiedTool. It is true for stone, the leaves and the ores, for
		/// example.
		/// </summary>
		public bool needSpecifiedTool;
		public bool needUpdateTick;
		/// <summary>
		/// Returned by GetExperience, and changed afterwards by SetExperience. Every call in
		/// InitBlockPropertys passes 0.
		/// </summary>
		public int exp;
		/// <summary>
		/// These three start as true, so a property built with only the one-argument constructor
		/// renders as a normal block, is ray-checked and collides with entities. The ten-argument
		/// constructor overwrites all three.
		/// </summary>
		public bool renderAsNormalBlock = true;
		public bool canRayCheck = true;
		public bool isCollideWithEntity = true;
		/// <summary>
		/// Looks up blocks[blockId] and replaces that block's property with this one, so for a
		/// given id the most recently built property wins. The slot must already hold a block. If
		/// it is still null, the member access throws a NullReferenceException. After
		/// InitializeAllBlocks, an empty slot holds the air block, so the property would overwrite
		/// air's settings.
		/// </summary>
		public BlockProperty(int blockId) {
			blocks[blockId].blockProperty = this;
		}
		/// <summary>
		/// Chains to the one-argument constructor, so the property is installed in the table before
		/// its fields are filled in. Because the table holds this same object, the fields assigned
		/// below are still seen there. The argument order is hardness, renderAsNormalBlock,
		/// canRayCheck, isCollideWithEntity, isReplaceable, needSpecifiedTool, canBurn, exp,
		/// hasColor.
		/// </summary>
		public BlockProperty(int blockId, float blockHardness, bool renderAsNormalBlock, bool canRayCheck, bool isCollideWithEntity, 
			bool isReplaceable, bool needSpecifiedTool, bool canBurn, int exp, bool hasColor)
		: this(blockId) {
			this.renderAsNormalBlock = renderAsNormalBlock;
			this.blockHardness = blockHardness;
			this.canRayCheck = canRayCheck;
			this.isCollideWithEntity = isCollideWithEntity;
			this.isReplaceable = isReplaceable;
			this.needSpecifiedTool = needSpecifiedTool;
			this.canBurn = canBurn;
			this.exp = exp;
			this.hasColor = hasColor;
		}

		/// <summary>
		/// Changes the shared property, so the new value applies to every placed block of the kind,
		/// and to any empty slots filled with air if this is air's property.
		/// </summary>
		public void SetExperience(int experience) {
			exp = experience;
		}
		/// <summary>
		/// Like SetExperience, this updates the hardness for the whole kind at once, because each
		/// kind has a single shared property object.
		/// </summary>
		public void SetHardness(float hardness) {
			blockHardness = hardness;
		}
	}

	/// <summary>
	/// Matches the range of the byte ids (0 to 255), so any id cast to byte is a valid index into
	/// blocks.
	/// </summary>
	public const int MAX_COUNT = 256;
	/// <summary>
	/// Each static field refers to the instance built for that kind in the static constructor. If
	/// registration was refused for a duplicate id, the field holds an instance that is not in
	/// blocks.
	/// </summary>
	public static Block air;
	public static Block airWall;
	public static Block amethyst;
	public static Block bedFeet;
	public static Block bedHead;
	public static Block bedrock;
	public static Block berryTree;
	public static Block blackWood;
	/// <summary>
	/// The kind's id, which also serves as its index in blocks. It is the storage behind the type
	/// property.
	/// </summary>
	public byte blockID;
	/// <summary>
	/// Storage behind the material property. It holds the DiggingType truncated to a byte.
	/// </summary>
	public byte materialID;
	/// <summary>
	/// The shared settings for this kind, installed by the BlockProperty constructor. It stays null
	/// until InitBlockPropertys (or another BlockProperty construction) runs for this id. Until
	/// then, every getter that reads it throws.
	/// </summary>
	public BlockProperty blockProperty;
    /// <summary>
    /// The lookup table from byte id to block instance. The one-argument constructor allocates it,
    /// and InitializeAllBlocks replaces its null entries with air.
    /// </summary>
    public static Block[] blocks;
	public static Block blueWood;
	public static Block cactus;
	public static Block carnation;
	public static Block chest;
	public static Block clove;
	/// <summary>
	/// Filled once by the static constructor and returned by reference from GetAABBOffset. A caller
	/// that writes into the returned array therefore changes it for every block that uses the
	/// default.
	/// </summary>
	private static readonly float[] commonAABBOffset;
	public static Block corrodedDirt;
	public static Block corrodedDirtLight;
	public static Block corrodedDirtSurface;
	public static Block corrodedLeaves;
	public static Block craftingTable;
	public static Block darkIron;
	/// <summary>
	/// Four neighbour offsets (forward, back, left, right) with no up or down. Being readonly stops
	/// reassignment of the array, but its elements can still be changed.
	/// </summary>
	public static readonly Vector3i[] directions;
	public static Block dirt;
	public static Block farmland;
	public static Block fence;
	public static Block fenceGate;
	/// <summary>
	/// Typed as the subclass, unlike most of these fields, so callers can reach BlockFire members
	/// without a cast. lavaFlow, lavaStill and waterFlow are typed the same way.
	/// </summary>
	public static BlockFire fire;
	public static Block flower;
	public static Block furnance;
	public static Block glass;
	public static Block gold;
	public static Block grass;
	public static Block grassland;
	public static Block greenWood;
	public static Block greyBrick;
	public static Block hintPortal;
	public static Block hintPortalBase;
	public static Block hintStone;
	public static Block ice;
	public static Block ironDoor;
	public static Block ironDoorTop;
	public static Block ladder;
	public static BlockLavaFlow lavaFlow;
	public static BlockLavaStill lavaStill;
	public static Block leaves;
	public static Block lightFlower;
	public static Block magicCrystal;
	public static Block mushroom;
	public static Block orangeWood;
	public static Block oven;
	public static Block portal;
	public static Block portalBase;
	public static Block portalBoss;
	public static Block portalSpace;
	public static Block purpleWood;
	public static Block redBrick;
	public static Block redWood;
	public static Block reed;
	public static Block rose;
	public static Block sand;
	public static Block sandStone;
	public static Block sapling;
	public static Block snow;
	public static Block solidSnow;
	public static Block stone;
	public static Block sugarbeet;
	public static Block sunflower;
	public static Block torch;
	public static Block vine;
	public static Block water;
	public static BlockWaterFlow waterFlow;
	public static Block waterLily;
	public static Block waterLilyPad;
	public static Block waterStill;
	public static Block wheat;
	public static Block whiteWood;
	public static Block wood;
	public static Block woodDoor;
	public static Block woodDoorTop;
	public static Block woodPlank;
	public static Block yellowWood;
	/// <summary>
	/// The numbered woods are plain Block instances. They differ only by id, and InitBlockPropertys
	/// gives all of them identical settings.
	/// </summary>
	public static Block New_Wood_1;
	public static Block New_Wood_2;
	public static Block New_Wood_3;
	public static Block New_Wood_4;
	public static Block New_Wood_5;
	public static Block New_Wood_6;
	public static Block New_Wood_7;
	public static Block New_Wood_8;
	public static Block New_Wood_9;
	public static Block New_Wood_10;
	public static Block New_Wood_11;
	public static Block New_Wood_12;
	public static Block New_Wood_13;
	public static Block New_Wood_14;
	public static Block New_Wood_15;
	public static Block New_Wood_16;
	public static Block New_Wood_17;
	public static Block New_Wood_18;
	public static Block New_Wood_19;
	public static Block New_Wood_20;
	public static Block New_Wood_21;
	public static Block New_Wood_22;
	public static Block New_Wood_23;
	public static Block New_Wood_24;
	public static Block New_Wood_25;
	public static Block New_Wood_26;
	public static Block New_Wood_27;
	public static Block New_Wood_28;
	public static Block New_Wood_29;
	public static Block New_Wood_30;
	public static Block New_Wood_31;
	public static Block New_Wood_32;
	public static Block New_Wood_33;
	public static Block New_Wood_34;
	public static Block New_Wood_35;
	public static Block New_Wood_36;
	public static Block New_Wood_37;
	public static Block New_Wood_38;
	public static Block New_Wood_39;
	public static Block New_Wood_40;
	public static Block New_Wood_41;
	public static Block New_Wood_42;
	public static Block New_Wood_43;
	public static Block New_Wood_44;
	public static Block New_Wood_45;
	public static Block New_Wood_46;
	public static Block New_Wood_47;
	public static Block New_Wood_48;
	public static Block New_Wood_49;
	public static Block New_Wood_50;
	public static Block New_Wood_51;
	public static Block New_Wood_52;
	public static Block New_Wood_53;
	public static Block New_Wood_54;
	public static Block New_Wood_55;
	public static Block New_Wood_56;
	public static Block New_Wood_57;
	public static Block New_Wood_58;
	public static Block New_Wood_59;
	public static Block New_Wood_60;
	public static Block New_Wood_61;
	public static Block New_Wood_62;
	public static Block New_Wood_63;
	public static Block New_Wood_64;
	public static Block New_Wood_65;
	public static Block New_Wood_66;
	public static Block New_Wood_67;
	public static Block New_Wood_68;
	public static Block New_Wood_69;
	public static Block New_Wood_70;
	public static Block New_Wood_71;
	public static Block New_Wood_72;
	public static Block New_Wood_73;
	public static Block New_Wood_74;
	public static Block New_Wood_75;
	public static Block New_Wood_76;
	public static Block New_Wood_77;
	public static Block New_Wood_78;
	public static Block New_Wood_79;
	public static Block New_Wood_80;
	public static Block New_Wood_81;
	public static Block New_Wood_82;
	public static Block New_Wood_83;
	public static Block New_Wood_84;
	public static Block New_Wood_85;
	public static Block New_Wood_86;
	public static Block New_Wood_87;
	public static Block New_Wood_88;
	public static Block New_Wood_89;
	public static Block New_Wood_90;
	public static Block New_Wood_91;
	public static Block New_Wood_92;
	public static Block New_Wood_93;
	public static Block New_Wood_94;
	public static Block New_Wood_95;
	public static Block New_Wood_96;
	public static Block New_Wood_97;
	public static Block New_Wood_98;
	public static Block New_Wood_99;
	public static Block New_Wood_100;
	public static Block New_Wood_101;
	public static Block New_Wood_102;
	public static Block New_Wood_103;
	public static Block New_Wood_104;
	public static Block New_Wood_105;
	public static Block New_Wood_106;
	public static Block New_Wood_107;
	public static Block New_Wood_108;
	public static Block New_Wood_109;
	public static Block New_Wood_110;
	public static Block New_Wood_111;
	public static Block New_Wood_112;
	public static Block New_Wood_113;
	public static Block New_Wood_114;
	public static Block New_Wood_115;
	public static Block New_Wood_116;
	public static Block New_Wood_117;
	public static Block New_Wood_118;
	public static Block New_Wood_119;
	public static Block New_Wood_120;
	public static Block New_Wood_121;
	public static Block New_Wood_122;
	public static Block New_Wood_123;
	public static Block New_Wood_124;
	public static Block New_Wood_125;
	public static Block New_Wood_126;
	public static Block New_Wood_127;
	public static Block New_Wood_128;
	/// <summary>
	/// The last kinds registered in the static constructor. Table, chair and photo use their own
	/// subclasses, clock is a plain Block, and lamp uses BlockLamp.
	/// </summary>
	public static Block table;
	public static Block chair;
	public static Block clock;
	public static Block photo;

	public static Block lamp;

	/// <summary>
	/// Replaces every null slot with the shared air instance, so that a later lookup of any id 0 to
	/// 255 returns a block. It must run after every block has been constructed: once a slot holds
	/// air, the constructor's duplicate check refuses a later block of that id. Reading blocks here
	/// first runs the static constructor, which registers the built-in kinds.
	/// </summary>
	public static void InitializeAllBlocks() {
		for (int i = 0; i < MAX_COUNT; ++i) {
			if (blocks[i] == null)
				blocks[i] = air;
		}
	}
	/// <summary>
	/// Registers the new instance under its type id. Only this constructor allocates the table, so
	/// the first block ever built must come through it.
	/// </summary>
	public Block(BlockType type) {
		if (blocks == null) {
			blocks = new Block[MAX_COUNT];
		}
		// Assigning type also fills blockID, which the duplicate check and registration below rely
		// on.
		this.type = type;
		material = DiggingType.None;
		// The cast to byte keeps the index in 0 to 255, the same range as MAX_COUNT.
		int id = (byte)type;
		// The first block built for an id keeps the slot. A later one only logs a warning and is
		// not registered, although it is still returned to the caller.
		if (blocks[id] != null) {
			UnityEngine.Debug.LogWarning("already exsit this id block:" + type);
		} else {
			blocks [(byte)type] = this;
		}
	}

	/// <summary>
	/// Unlike the one-argument constructor, this one does not allocate blocks. It depends on an
	/// earlier one-argument construction having already created the table.
	/// </summary>
	public Block (BlockType type, DiggingType material) {
		this.type = type;
		this.material = material;
		int id = (byte)type;
		if (blocks[id] != null) {
			UnityEngine.Debug.LogWarning("already exsit this id block:" + type);
		} else {
			blocks [(byte)type] = this;
		}
	}

	/// <summary>
	/// Builds one instance per kind, and each instance registers itself through the constructors.
	/// The order matters only in that the table must be allocated before the first two-argument
	/// base construction, and that any block built after a slot is taken is refused. Afterwards it
	/// sets up the shared neighbour directions and the default box offsets.
	/// </summary>
	static Block()
	{
		// Building air first sets up the instance that InitializeAllBlocks later copies into empty
		// slots.
		Block.air = new BlockAir(BlockType.Air);
		Block.airWall = new BlockAir(BlockType.AirWall);
		// Reading Item.amethystOre.id runs the Item static initialisation before this block is
		// built, so that field must be set by then.
		Block.amethyst = new BlockOre(BlockType.AmethystOre, DiggingType.Digging_Pickaxe, Item.amethystOre.id);
		Block.bedFeet = new BlockBedFeet(BlockType.BedFeet, DiggingType.None);
		Block.bedHead = new BlockBedHead(BlockType.BedHead, DiggingType.None);
		Block.bedrock = new Block(BlockType.BedRock);
		Block.berryTree = new BlockBerryTree(BlockType.BerryTree);
		Block.blackWood = new BlockColorWood(BlockType.BlackWood, DiggingType.None);
		Block.blueWood = new BlockColorWood(BlockType.BlueWood, DiggingType.None);
		Block.cactus = new BlockCactus(BlockType.Cactus);
		Block.carnation = new BlockFlower(BlockType.Carnation);
		Block.chest = new BlockChest(BlockType.Chest, DiggingType.None);
		Block.clove = new BlockFlower(BlockType.Clove);
		Block.corrodedDirt = new Block(BlockType.CorrodedDirt, DiggingType.Digging_Shovel);
		Block.corrodedDirtLight = new Block(BlockType.CorrodedDirtLight, DiggingType.Digging_Shovel);
		Block.corrodedDirtSurface = new BlockSurfaceCorrodedDirt(BlockType.CorrodedDirtSurface, DiggingType.Digging_Shovel);
		Block.corrodedLeaves = new BlockCorrodedLeaves(BlockType.CorrodedLeaves, DiggingType.Digging_Shears);
		Block.craftingTable = new BlockCraftingTable(BlockType.CraftingTable, DiggingType.None);
		Block.darkIron = new BlockOre(BlockType.DarkIronOre, DiggingType.Digging_Pickaxe, Item.darkIronOre.id);
		// The direction array is built here, in the middle of the registrations. Only the readonly
		// rule requires it to be assigned in this constructor.
		Block.directions = new Vector3i[] { Vector3i.Forward, Vector3i.Back, Vector3i.Left, Vector3i.Right };
		Block.dirt = new BlockDirt(BlockType.Dirt, DiggingType.Digging_Shovel);
		Block.farmland = new BlockFarmLand(BlockType.FarmLand, DiggingType.Digging_Shovel);
		Block.fence = new BlockFence(BlockType.Fence, DiggingType.None);
		Block.fenceGate = new BlockFenceGate(BlockType.FenceGate, DiggingType.None);
		Block.fire = new BlockFire(BlockType.Fire);
		Block.flower = new BlockFlower(BlockType.Flower);
		Block.furnance = new BlockFurnance(BlockType.Furnance, DiggingType.Digging_Pickaxe);
		Block.glass = new BlockGlass(BlockType.Gass, DiggingType.Digging_Pickaxe);
		Block.gold = new BlockOre(BlockType.GoldOre, DiggingType.Digging_Pickaxe, Item.goldOre.id);
		Block.grass = new BlockGrass(BlockType.Grass);
		Block.grassland = new BlockGrassLand(BlockType.GrassLand, DiggingType.Digging_Shovel);
		Block.greenWood = new BlockColorWood(BlockType.GreenWood, DiggingType.None);
		Block.greyBrick = new BlockBrick(BlockType.GreyBrick, DiggingType.Digging_Pickaxe);
		Block.hintPortal = new BlockGlass(BlockType.HintPortal, DiggingType.Digging_Pickaxe);
		Block.hintPortalBase = new BlockGlass(BlockType.HintPortalBase, DiggingType.Digging_Pickaxe);
		Block.hintStone = new BlockGlass(BlockType.HintStone, DiggingType.Digging_Pickaxe);
		Block.ice = new Block(BlockType.Ice, DiggingType.Digging_Shovel);
		Block.ironDoor = new BlockDoorBottom(BlockType.IronDoor, DiggingType.Digging_Pickaxe);
		Block.ironDoorTop = new BlockDoorTop(BlockType.IronDoorTop, DiggingType.Digging_Pickaxe);
		Block.ladder = new BlockLadder(BlockType.Ladder, DiggingType.None);
		Block.lavaFlow = new BlockLavaFlow(BlockType.LavaFlow);
		Block.lavaStill = new BlockLavaStill(BlockType.LavaStill);
		Block.leaves = new BlockLeaves(BlockType.Leaves, DiggingType.Digging_Shears);
		Block.lightFlower = new BlockLightFlower(BlockType.LightFlower);
		Block.magicCrystal = new BlockOre(BlockType.Magic_Crystal, DiggingType.Digging_Pickaxe, Item.magicCrystal.id);
		Block.mushroom = new BlockFlower(BlockType.Mushroom);
		Block.orangeWood = new BlockColorWood(BlockType.OrangeWood, DiggingType.None);
		// The oven reuses the furnace subclass with an extra true argument. What that flag does
		// lies in BlockFurnance.
		Block.oven = new BlockFurnance(BlockType.Oven, DiggingType.Digging_Pickaxe, true);
		Block.portal = new BlockPortal(BlockType.Portal);
		Block.portalBase = new BlockPortalBase(BlockType.PortalBase);
		Block.portalBoss = new BlockPortalBoss(BlockType.PortalBoss);
		Block.portalSpace = new BlockPortalSpace(BlockType.PortalSpace);
		Block.purpleWood = new BlockColorWood(BlockType.PurpleWood, DiggingType.None);
		Block.redBrick = new BlockBrick(BlockType.RedBrick, DiggingType.Digging_Pickaxe);
		Block.redWood = new BlockColorWood(BlockType.RedWood, DiggingType.None);
		Block.reed = new BlockReed(BlockType.Reed);
		Block.rose = new BlockFlower(BlockType.Rose);
		Block.sand = new BlockSand(BlockType.Sand, DiggingType.Digging_Shovel);
		Block.sandStone = new Block(BlockType.SandStone, DiggingType.Digging_Pickaxe);
		Block.sapling = new BlockSapling(BlockType.Sapling);
		Block.snow = new BlockSnow(BlockType.Snow, DiggingType.Digging_Shovel);
		Block.solidSnow = new Block(BlockType.SolidSnow);
		Block.stone = new Block(BlockType.Stone, DiggingType.Digging_Pickaxe);
		Block.sugarbeet = new BlockSugarbeet(BlockType.Sugarbeet);
		Block.sunflower = new BlockFlower(BlockType.SunFlower);
		Block.torch = new BlockTorch(BlockType.Torch, DiggingType.None);
		Block.vine = new BlockVine(BlockType.Vine, DiggingType.None);
		Block.water = new BlockWater(BlockType.Water);
		Block.waterFlow = new BlockWaterFlow(BlockType.WaterFlow);
		Block.waterLily = new BlockWaterLily(BlockType.WaterLily);
		Block.waterLilyPad = new BlockWaterLilyPad(BlockType.WaterLilyPad);
		Block.waterStill = new BlockWaterStill(BlockType.WaterStill);
		Block.wheat = new BlockWheat(BlockType.Wheat);
		Block.whiteWood = new BlockColorWood(BlockType.WhiteWood, DiggingType.None);
		Block.wood = new BlockWood(BlockType.Wood, DiggingType.None);
		Block.woodDoor = new BlockDoorBottom(BlockType.WoodDoor, DiggingType.None);
		Block.woodDoorTop = new BlockDoorTop(BlockType.WoodDoorTop, DiggingType.None);
		Block.woodPlank = new Block(BlockType.WoodPlank, DiggingType.None);
		Block.yellowWood = new BlockColorWood(BlockType.YellowWood, DiggingType.None);
		// Each numbered wood gets the id of its matching BlockType member, so these 128
		// registrations only succeed if those ids are distinct from every other kind's id.
		Block.New_Wood_1 = new Block(BlockType.New_Wood_1, DiggingType.None);
		Block.New_Wood_2 = new Block(BlockType.New_Wood_2, DiggingType.None);
		Block.New_Wood_3 = new Block(BlockType.New_Wood_3, DiggingType.None);
		Block.New_Wood_4 = new Block(BlockType.New_Wood_4, DiggingType.None);
		Block.New_Wood_5 = new Block(BlockType.New_Wood_5, DiggingType.None);
		Block.New_Wood_6 = new Block(BlockType.New_Wood_6, DiggingType.None);
		Block.New_Wood_7 = new Block(BlockType.New_Wood_7, DiggingType.None);
		Block.New_Wood_8 = new Block(BlockType.New_Wood_8, DiggingType.None);
		Block.New_Wood_9 = new Block(BlockType.New_Wood_9, DiggingType.None);
		Block.New_Wood_10 = new Block(BlockType.New_Wood_10, DiggingType.None);
		Block.New_Wood_11 = new Block(BlockType.New_Wood_11, DiggingType.None);
		Block.New_Wood_12 = new Block(BlockType.New_Wood_12, DiggingType.None);
		Block.New_Wood_13 = new Block(BlockType.New_Wood_13, DiggingType.None);
		Block.New_Wood_14 = new Block(BlockType.New_Wood_14, DiggingType.None);
		Block.New_Wood_15 = new Block(BlockType.New_Wood_15, DiggingType.None);
		Block.New_Wood_16 = new Block(BlockType.New_Wood_16, DiggingType.None);
		Block.New_Wood_17 = new Block(BlockType.New_Wood_17, DiggingType.None);
		Block.New_Wood_18 = new Block(BlockType.New_Wood_18, DiggingType.None);
		Block.New_Wood_19 = new Block(BlockType.New_Wood_19, DiggingType.None);
		Block.New_Wood_20 = new Block(BlockType.New_Wood_20, DiggingType.None);
		Block.New_Wood_21 = new Block(BlockType.New_Wood_21, DiggingType.None);
		Block.New_Wood_22 = new Block(BlockType.New_Wood_22, DiggingType.None);
		Block.New_Wood_23 = new Block(BlockType.New_Wood_23, DiggingType.None);
		Block.New_Wood_24 = new Block(BlockType.New_Wood_24, DiggingType.None);
		Block.New_Wood_25 = new Block(BlockType.New_Wood_25, DiggingType.None);
		Block.New_Wood_26 = new Block(BlockType.New_Wood_26, DiggingType.None);
		Block.New_Wood_27 = new Block(BlockType.New_Wood_27, DiggingType.None);
		Block.New_Wood_28 = new Block(BlockType.New_Wood_28, DiggingType.None);
		Block.New_Wood_29 = new Block(BlockType.New_Wood_29, DiggingType.None);
		Block.New_Wood_30 = new Block(BlockType.New_Wood_30, DiggingType.None);
		Block.New_Wood_31 = new Block(BlockType.New_Wood_31, DiggingType.None);
		Block.New_Wood_32 = new Block(BlockType.New_Wood_32, DiggingType.None);
		Block.New_Wood_33 = new Block(BlockType.New_Wood_33, DiggingType.None);
		Block.New_Wood_34 = new Block(BlockType.New_Wood_34, DiggingType.None);
		Block.New_Wood_35 = new Block(BlockType.New_Wood_35, DiggingType.None);
		Block.New_Wood_36 = new Block(BlockType.New_Wood_36, DiggingType.None);
		Block.New_Wood_37 = new Block(BlockType.New_Wood_37, DiggingType.None);
		Block.New_Wood_38 = new Block(BlockType.New_Wood_38, DiggingType.None);
		Block.New_Wood_39 = new Block(BlockType.New_Wood_39, DiggingType.None);
		Block.New_Wood_40 = new Block(BlockType.New_Wood_40, DiggingType.None);
		Block.New_Wood_41 = new Block(BlockType.New_Wood_41, DiggingType.None);
		Block.New_Wood_42 = new Block(BlockType.New_Wood_42, DiggingType.None);
		Block.New_Wood_43 = new Block(BlockType.New_Wood_43, DiggingType.None);
		Block.New_Wood_44 = new Block(BlockType.New_Wood_44, DiggingType.None);
		Block.New_Wood_45 = new Block(BlockType.New_Wood_45, DiggingType.None);
		Block.New_Wood_46 = new Block(BlockType.New_Wood_46, DiggingType.None);
		Block.New_Wood_47 = new Block(BlockType.New_Wood_47, DiggingType.None);
		Block.New_Wood_48 = new Block(BlockType.New_Wood_48, DiggingType.None);
		Block.New_Wood_49 = new Block(BlockType.New_Wood_49, DiggingType.None);
		Block.New_Wood_50 = new Block(BlockType.New_Wood_50, DiggingType.None);
		Block.New_Wood_51 = new Block(BlockType.New_Wood_51, DiggingType.None);
		Block.New_Wood_52 = new Block(BlockType.New_Wood_52, DiggingType.None);
		Block.New_Wood_53 = new Block(BlockType.New_Wood_53, DiggingType.None);
		Block.New_Wood_54 = new Block(BlockType.New_Wood_54, DiggingType.None);
		Block.New_Wood_55 = new Block(BlockType.New_Wood_55, DiggingType.None);
		Block.New_Wood_56 = new Block(BlockType.New_Wood_56, DiggingType.None);
		Block.New_Wood_57 = new Block(BlockType.New_Wood_57, DiggingType.None);
		Block.New_Wood_58 = new Block(BlockType.New_Wood_58, DiggingType.None);
		Block.New_Wood_59 = new Block(BlockType.New_Wood_59, DiggingType.None);
		Block.New_Wood_60 = new Block(BlockType.New_Wood_60, DiggingType.None);
		Block.New_Wood_61 = new Block(BlockType.New_Wood_61, DiggingType.None);
		Block.New_Wood_62 = new Block(BlockType.New_Wood_62, DiggingType.None);
		Block.New_Wood_63 = new Block(BlockType.New_Wood_63, DiggingType.None);
		Block.New_Wood_64 = new Block(BlockType.New_Wood_64, DiggingType.None);
		Block.New_Wood_65 = new Block(BlockType.New_Wood_65, DiggingType.None);
		Block.New_Wood_66 = new Block(BlockType.New_Wood_66, DiggingType.None);
		Block.New_Wood_67 = new Block(BlockType.New_Wood_67, DiggingType.None);
		Block.New_Wood_68 = new Block(BlockType.New_Wood_68, DiggingType.None);
		Block.New_Wood_69 = new Block(BlockType.New_Wood_69, DiggingType.None);
		Block.New_Wood_70 = new Block(BlockType.New_Wood_70, DiggingType.None);
		Block.New_Wood_71 = new Block(BlockType.New_Wood_71, DiggingType.None);
		Block.New_Wood_72 = new Block(BlockType.New_Wood_72, DiggingType.None);
		Block.New_Wood_73 = new Block(BlockType.New_Wood_73, DiggingType.None);
		Block.New_Wood_74 = new Block(BlockType.New_Wood_74, DiggingType.None);
		Block.New_Wood_75 = new Block(BlockType.New_Wood_75, DiggingType.None);
		Block.New_Wood_76 = new Block(BlockType.New_Wood_76, DiggingType.None);
		Block.New_Wood_77 = new Block(BlockType.New_Wood_77, DiggingType.None);
		Block.New_Wood_78 = new Block(BlockType.New_Wood_78, DiggingType.None);
		Block.New_Wood_79 = new Block(BlockType.New_Wood_79, DiggingType.None);
		Block.New_Wood_80 = new Block(BlockType.New_Wood_80, DiggingType.None);
		Block.New_Wood_81 = new Block(BlockType.New_Wood_81, DiggingType.None);
		Block.New_Wood_82 = new Block(BlockType.New_Wood_82, DiggingType.None);
		Block.New_Wood_83 = new Block(BlockType.New_Wood_83, DiggingType.None);
		Block.New_Wood_84 = new Block(BlockType.New_Wood_84, DiggingType.None);
		Block.New_Wood_85 = new Block(BlockType.New_Wood_85, DiggingType.None);
		Block.New_Wood_86 = new Block(BlockType.New_Wood_86, DiggingType.None);
		Block.New_Wood_87 = new Block(BlockType.New_Wood_87, DiggingType.None);
		Block.New_Wood_88 = new Block(BlockType.New_Wood_88, DiggingType.None);
		Block.New_Wood_89 = new Block(BlockType.New_Wood_89, DiggingType.None);
		Block.New_Wood_90 = new Block(BlockType.New_Wood_90, DiggingType.None);
		Block.New_Wood_91 = new Block(BlockType.New_Wood_91, DiggingType.None);
		Block.New_Wood_92 = new Block(BlockType.New_Wood_92, DiggingType.None);
		Block.New_Wood_93 = new Block(BlockType.New_Wood_93, DiggingType.None);
		Block.New_Wood_94 = new Block(BlockType.New_Wood_94, DiggingType.None);
		Block.New_Wood_95 = new Block(BlockType.New_Wood_95, DiggingType.None);
		Block.New_Wood_96 = new Block(BlockType.New_Wood_96, DiggingType.None);
		Block.New_Wood_97 = new Block(BlockType.New_Wood_97, DiggingType.None);
		Block.New_Wood_98 = new Block(BlockType.New_Wood_98, DiggingType.None);
		Block.New_Wood_99 = new Block(BlockType.New_Wood_99, DiggingType.None);
		Block.New_Wood_100 = new Block(BlockType.New_Wood_100, DiggingType.None);
		Block.New_Wood_101 = new Block(BlockType.New_Wood_101, DiggingType.None);
		Block.New_Wood_102 = new Block(BlockType.New_Wood_102, DiggingType.None);
		Block.New_Wood_103 = new Block(BlockType.New_Wood_103, DiggingType.None);
		Block.New_Wood_104 = new Block(BlockType.New_Wood_104, DiggingType.None);
		Block.New_Wood_105 = new Block(BlockType.New_Wood_105, DiggingType.None);
		Block.New_Wood_106 = new Block(BlockType.New_Wood_106, DiggingType.None);
		Block.New_Wood_107 = new Block(BlockType.New_Wood_107, DiggingType.None);
		Block.New_Wood_108 = new Block(BlockType.New_Wood_108, DiggingType.None);
		Block.New_Wood_109 = new Block(BlockType.New_Wood_109, DiggingType.None);
		Block.New_Wood_110 = new Block(BlockType.New_Wood_110, DiggingType.None);
		Block.New_Wood_111 = new Block(BlockType.New_Wood_111, DiggingType.None);
		Block.New_Wood_112 = new Block(BlockType.New_Wood_112, DiggingType.None);
		Block.New_Wood_113 = new Block(BlockType.New_Wood_113, DiggingType.None);
		Block.New_Wood_114 = new Block(BlockType.New_Wood_114, DiggingType.None);
		Block.New_Wood_115 = new Block(BlockType.New_Wood_115, DiggingType.None);
		Block.New_Wood_116 = new Block(BlockType.New_Wood_116, DiggingType.None);
		Block.New_Wood_117 = new Block(BlockType.New_Wood_117, DiggingType.None);
		Block.New_Wood_118 = new Block(BlockType.New_Wood_118, DiggingType.None);
		Block.New_Wood_119 = new Block(BlockType.New_Wood_119, DiggingType.None);
		Block.New_Wood_120 = new Block(BlockType.New_Wood_120, DiggingType.None);
		Block.New_Wood_121 = new Block(BlockType.New_Wood_121, DiggingType.None);
		Block.New_Wood_122 = new Block(BlockType.New_Wood_122, DiggingType.None);
		Block.New_Wood_123 = new Block(BlockType.New_Wood_123, DiggingType.None);
		Block.New_Wood_124 = new Block(BlockType.New_Wood_124, DiggingType.None);
		Block.New_Wood_125 = new Block(BlockType.New_Wood_125, DiggingType.None);
		Block.New_Wood_126 = new Block(BlockType.New_Wood_126, DiggingType.None);
		Block.New_Wood_127 = new Block(BlockType.New_Wood_127, DiggingType.None);
		Block.New_Wood_128 = new Block(BlockType.New_Wood_128, DiggingType.None);
		Block.table = new BlockTable(BlockType.Table, DiggingType.None);
		Block.chair = new BlockChair(BlockType.Block_Chair, DiggingType.None);
		Block.clock = new Block(BlockType.Block_Clock, DiggingType.None);
		Block.photo = new BlockPhoto(BlockType.Block_Photo, DiggingType.None);
		Block.lamp = new BlockLamp(BlockType.Block_Lamp);
		// The array keeps the zeros of entries 0 to 2, and entries 3 to 5 are set to 1. The
		// finished array is stored in the readonly field, which only a static constructor may
		// assign.
		float[] aabbOffset = new float[6];
		aabbOffset[3] = 1f;
		aabbOffset[4] = 1f;
		aabbOffset[5] = 1f;
		Block.commonAABBOffset = aabbOffset;
	}
	/// <summary>
	/// False for air, air wall, the three water kinds, both lava kinds and snow; every other kind,
	/// fire included, returns true. The check is on type alone and ignores blockProperty.canBurn.
	/// </summary>
	public bool CanAttachFire()
	{
		return this.type != BlockType.Air && this.type != BlockType.Water && this.type != BlockType.WaterStill && this.type != BlockType.WaterFlow && this.type != BlockType.LavaStill && this.type != BlockType.LavaFlow && this.type != BlockType.Snow && this.type != BlockType.AirWall;
	}
	/// <summary>
	/// The base version accepts any position, side and flag. Subclasses override it to add
	/// placement rules.
	/// </summary>
	public virtual bool CanBlockPlacedByPlayer(World world, int worldX, int worldY, int worldZ, int side, int flag)
	{
		return true;
	}
	/// <summary>
	/// Not virtual, so a subclass member with the same name only hides this one. A call through a
	/// Block reference always gets true.
	/// </summary>
	public bool CanBlockStay(World world, int worldX, int worldY, int worldZ)
	{
		return true;
	}
	/// <summary>
	/// Reads the shared property, so it throws if InitBlockPropertys has not yet attached a
	/// property for this kind.
	/// </summary>
	public virtual bool CanBurn()
	{
		return this.blockProperty.canBurn;
	}
	/// <summary>
	/// Excludes air, air wall, portal space, water in its three forms, fire and both lava kinds.
	/// The list differs from CanAttachFire: for example, fire cannot be dug but can have fire
	/// attached, while snow can be dug but cannot have fire attached.
	/// </summary>
	public bool CanDigging()
	{
		return this.type != BlockType.Air && this.type != BlockType.AirWall && this.type != BlockType.PortalSpace && this.type != BlockType.Water && this.type != BlockType.Fire && this.type != BlockType.WaterFlow && this.type != BlockType.WaterStill && this.type != BlockType.LavaFlow && this.type != BlockType.LavaStill;
	}
	/// <summary>
	/// The new block can go against attachBlock if the neighbour is solid, or if this block is
	/// solid and the neighbour can be dug. For example, a torch (not solid) against stone gives
	/// true, but against glass gives false. Dirt against glass gives true, because dirt is solid
	/// and glass can be dug. Dirt against water gives false. The direction argument is ignored
	/// here.
	/// </summary>
	public virtual bool CanPlaceBlockAt(Block attachBlock, BlockFromDirection direction)
	{
		return (this.IsSolid() && attachBlock.CanDigging()) || attachBlock.IsSolid();
	}
	/// <summary>
	/// Returns only this block's own replaceable flag, and ignores the world and coordinates. Not
	/// virtual, so subclasses cannot override it.
	/// </summary>
	public bool CanPlaceBlockAt(World world, int worldX, int worldY, int worldZ)
	{
		return this.IsReplaceable();
	}
	/// <summary>
	/// Reads the shared property's canRayCheck. In InitBlockPropertys it is false for air, air
	/// wall, fire, the liquids, portal space and the three hint kinds.
	/// </summary>
	public virtual bool CanRayCheck() {
		return blockProperty.canRayCheck;
	}
	/// <summary>
	/// The base tint is white, so a block that does not override this is drawn with its colour
	/// unchanged.
	/// </summary>
	public virtual Color ColorMultiplier(Biome biome, BlockType type) {
		return Color.white;
	}
	/// <summary>
	/// Kept for callers of the map-based signature; the attribute only makes them trigger a
	/// compiler warning. The body also returns white.
	/// </summary>
	[System.Obsolete("To avoid data race, directly get color from biome")]
	public virtual Color ColorMultiplier(Map map, int worldX, int worldY, int worldZ) {
		return Color.white;
	}
	/// <summary>
	/// By default, digging next to this block never converts it.
	/// </summary>
	public virtual DiggingConvertType ConvertAfterDiggingAround(BlockFromDirection direction, int metaData)
	{
		return DiggingConvertType.None;
	}
	/// <summary>
	/// Empty in the base class, so a kind that does not override it adds no geometry to the mesh.
	/// </summary>
	public virtual void GenBlockMesh(MeshGenerator meshGenerator, Map map, int blockX, int blockY, int blockZ, Chunk chunk, int x, int y, int z, byte blockLight)
	{
	}
	/// <summary>
	/// Ignores metaData and returns the shared default array. Subclasses with other shapes return
	/// their own.
	/// </summary>
	public virtual float[] GetAABBOffset(int metaData) {
		return Block.commonAABBOffset;
	}
	/// <summary>
	/// Virtual, so subclasses may compute the hardness. The base returns the stored value, which
	/// throws before a property is attached.
	/// </summary>
	public virtual float GetBlockHardness()
	{
		return this.blockProperty.blockHardness;
	}
	/// <summary>
	/// Drops the block's own type number, whatever metaData is. For example, stone returns
	/// (int)BlockType.Stone.
	/// </summary>
	public virtual int GetDropItem(int metaData)
	{
		return (int)this.type;
	}
	/// <summary>
	/// One item per break for any metaData, unless a subclass overrides it.
	/// </summary>
	public virtual int GetDropQuantity(int metaData)
	{
		return 1;
	}
	/// <summary>
	/// Returns the per-kind value, which is 0 for every kind set in InitBlockPropertys unless
	/// SetExperience changes it later.
	/// </summary>
	public virtual int GetExperience() {
		return blockProperty.exp;
	}
	/// <summary>
	/// Returns -1 for any metaData. Subclasses override it to give a second drop.
	/// </summary>
	public virtual int GetExtraDropItem(int metaData)
	{
		return -1;
	}
	/// <summary>
	/// Returns null, the value that IsNullBlock tests for.
	/// </summary>
	public static Block GetNullBlock()
	{
		return null;
	}
	/// <summary>
	/// Returns the selfLight field, which no constructor sets, so it is 0 unless assigned elsewhere
	/// or overridden.
	/// </summary>
	public virtual float GetSelfLight()
	{
		return this.blockProperty.selfLight;
	}
	/// <summary>
	/// Checks the same eleven kinds as the static overload below. Changing one list without the
	/// other makes the instance and static answers disagree.
	/// </summary>
	public bool HasFrontFace()
    {
        return type == BlockType.Furnance || type == BlockType.CraftingTable || 
        type == BlockType.WoodDoor || type == BlockType.WoodDoorTop ||
        type == BlockType.IronDoor || type == BlockType.IronDoorTop ||
        type == BlockType.FenceGate || type == BlockType.BedHead ||
        type == BlockType.BedFeet || type == BlockType.Chest ||
        type == BlockType.Oven;
    }

	/// <summary>
	/// Works from a type alone, without looking up blocks. The list must match the instance version
	/// above.
	/// </summary>
	public static bool HasFrontFace(BlockType type)
	{
		return type == BlockType.Furnance || type == BlockType.CraftingTable || 
			type == BlockType.WoodDoor || type == BlockType.WoodDoorTop ||
			type == BlockType.IronDoor || type == BlockType.IronDoorTop ||
			type == BlockType.FenceGate || type == BlockType.BedHead ||
			type == BlockType.BedFeet || type == BlockType.Chest ||
			type == BlockType.Oven;
	}

	/// <summary>
	/// Builds one BlockProperty per kind, and each construction installs itself into the table
	/// through the block's blockID. It reads the static fields, so the static constructor has
	/// already run. A kind missing from this list keeps a null property, and its property-based
	/// getters would throw. Calling it again replaces every listed property with fresh defaults.
	/// </summary>
	public static void InitBlockPropertys() {
		// Air: hardness 100, not a normal block, no ray check, no collision, and replaceable.
		// Because InitializeAllBlocks copies air into empty slots, those slots read these same
		// settings.
		new BlockProperty((int)air.blockID, 100f, false, false, false, 
			true, false, false, 0, false);
		new BlockProperty((int)airWall.blockID, 100f, false, false, true, 
			false, false, false, 0, false);
		new BlockProperty((int)grassland.blockID, 0.5f, true, true, true, 
			false, false, false, 0, false);
		new BlockProperty((int)farmland.blockID, 0.5f, true, true, true, 
			false, false, false, 0, false);
		new BlockProperty((int)dirt.blockID, 0.5f, true, true, true, 
			false, false, false, 0, false);
		new BlockProperty((int)water.blockID, 100f, false, false, false, 
			true, false, false, 0, false);
		new BlockProperty((int)leaves.blockID, 0.2f, true, true, true,
			false, true, true, 0, true);
		new BlockProperty((int)corrodedLeaves.blockID, 0.2f, true, true, true,
			false, true, true, 0, true);
		// Worked example of the argument order: hardness 1.5; renders, ray-checks and collides
		// (true, true, true); not replaceable (false); needs a specified tool (true); does not
		// burn (false); 0 experience; no colour (false).
		new BlockProperty((int)stone.blockID, 1.5f, true, true, true,
			false, true, false, 0, false);
		new BlockProperty((int)redBrick.blockID, 1.5f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)greyBrick.blockID, 1.5f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)wood.blockID, 2.0f, true, true, true,
			false, false, true, 0, true);
		new BlockProperty((int)woodPlank.blockID, 2.0f, true, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)sand.blockID, 0.5f, true, true, true,
			false, false, false, 0, false);
		// Snow is not a normal block and does not collide, but it is ray-checked and replaceable,
		// so CanPlaceBlockAt for snow itself returns true.
		new BlockProperty((int)snow.blockID, 0.2f, false, true, false,
			true, false, false, 0, false);
		new BlockProperty((int)solidSnow.blockID, 0.2f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)cactus.blockID, 0.4f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)fence.blockID, 2.0f, false, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)torch.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)ladder.blockID, 0.4f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)wheat.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)fire.blockID, 0.0f, false, false, false,
			true, false, false, 0, false);
		new BlockProperty((int)grass.blockID, 0.0f, false, true, false,
			true, false, true, 0, false);
		new BlockProperty((int)waterFlow.blockID, 100f, false, false, false,
			true, false, false, 0, false);		
		new BlockProperty((int)waterStill.blockID, 100f, false, false, false,
			true, false, false, 0, false);		
		new BlockProperty((int)glass.blockID, 0.3f, false, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)lavaFlow.blockID, 100f, false, false, false,
			true, false, false, 0, false);		
		new BlockProperty((int)lavaStill.blockID, 100f, false, false, false,
			true, false, false, 0, false);		
		// Bedrock and portalBoss are the only kinds given a negative hardness. How that value is
		// handled depends on the code that reads GetBlockHardness.
		new BlockProperty((int)bedrock.blockID, -1.0f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)ice.blockID, 0.5f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)sandStone.blockID, 0.8f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)flower.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)mushroom.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)waterLily.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)waterLilyPad.blockID, 0.0f, false, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)vine.blockID, 0.2f, false, true, false,
			true, false, true, 0, false);
		new BlockProperty((int)craftingTable.blockID, 2.5f, true, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)furnance.blockID, 3.5f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)magicCrystal.blockID, 3.5f, true, true, true,
			false, true,  false, 0, false);
		new BlockProperty((int)darkIron.blockID, 3.5f, true, true, true,
			false, true, false, 0, false);
		new BlockProperty((int)gold.blockID, 3.5f, true, true, true,
			false, true, false, 0, false);
		new BlockProperty((int)amethyst.blockID, 3.5f, true, true, true,
			false, true, false, 0, false);
		new BlockProperty((int)portal.blockID, 1.0f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)portalSpace.blockID, 100f, false, false, false,
			false, false, false, 0, false);
		new BlockProperty((int)portalBase.blockID, 1.0f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)portalBoss.blockID, -1.0f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)woodDoorTop.blockID, 2.0f, false, true, true, 
			false, false, true, 0, false);
		new BlockProperty((int)woodDoor.blockID, 2.0f, false, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)ironDoorTop.blockID, 2.0f, false, true, true, 
			false, false, true, 0, false);
		new BlockProperty((int)ironDoor.blockID, 2.0f, false, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)fenceGate.blockID, 2.0f, false, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)bedHead.blockID, 2.0f, false, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)bedFeet.blockID, 2.0f, false, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)sapling.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)chest.blockID, 2.5f, true, true, true,
			false, false, true, 0, false);
		new BlockProperty((int)oven.blockID, 3.5f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)sugarbeet.blockID, 0.4f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)berryTree.blockID, 0.4f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)whiteWood.blockID, 1.0f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)yellowWood.blockID, 1.0f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)redWood.blockID, 1.0f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)greenWood.blockID, 1.0f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)blueWood.blockID, 1.0f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)purpleWood.blockID, 1.0f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)blackWood.blockID, 1.0f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)orangeWood.blockID, 1.0f, true, true, true,
			false, false, false, 0, true);
		new BlockProperty((int)corrodedDirt.blockID, 0.8f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)corrodedDirtLight.blockID, 0.8f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)corrodedDirtSurface.blockID, 0.8f, true, true, true,
			false, false, false, 0, false);
		new BlockProperty((int)sunflower.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)rose.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)clove.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)carnation.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)reed.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)lightFlower.blockID, 0.0f, false, true, false,
			false, false, false, 0, false);
		new BlockProperty((int)hintPortalBase.blockID, 0.3f, false, false, false,
			true, false, false, 0, false);
		new BlockProperty((int)hintPortal.blockID, 0.3f, false, false, false,
			true, false, false, 0, false);
		new BlockProperty((int)hintStone.blockID, 0.3f, false, false, false,
			true, false, false, 0, false);

		// All 128 numbered woods share the same arguments: hardness 2, solid and colliding,
		// burnable, and with colour. A change meant for all of them has to be repeated on every
		// row.
		new BlockProperty((int)New_Wood_1.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_2.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_3.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_4.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_5.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_6.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_7.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_8.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_9.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_10.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_11.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_12.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_13.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_14.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_15.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_16.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_17.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_18.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_19.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_20.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_21.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_22.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_23.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_24.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_25.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_26.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_27.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_28.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_29.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_30.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_31.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_32.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_33.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_34.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_35.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_36.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_37.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_38.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_39.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_40.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_41.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_42.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_43.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_44.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_45.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_46.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_47.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_48.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_49.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_50.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_51.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_52.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_53.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_54.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_55.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_56.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_57.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_58.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_59.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_60.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_61.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_62.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_63.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_64.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_65.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_66.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_67.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_68.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_69.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_70.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_71.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_72.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_73.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_74.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_75.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_76.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_77.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_78.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_79.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_80.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_81.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_82.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_83.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_84.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_85.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_86.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_87.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_88.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_89.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_90.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_91.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_92.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_93.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_94.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_95.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_96.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_97.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_98.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_99.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_100.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_101.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_102.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_103.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_104.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_105.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_106.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_107.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_108.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_109.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_110.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_111.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_112.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_113.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_114.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_115.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_116.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_117.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_118.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_119.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_120.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_121.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_122.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_123.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_124.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_125.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_126.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_127.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty((int)New_Wood_128.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		
		// Table and chair collide but do not render as normal blocks, so IsSolid is false for
		// them. Clock renders as a normal block. Photo and lamp neither collide nor render as
		// normal blocks.
		new BlockProperty ((int)table.blockID, 2.0f, false, true, true, false, false, true, 0, false);
		new BlockProperty ((int)chair.blockID, 2.0f, false, true, true, false, false, true, 0, false);
		new BlockProperty ((int)clock.blockID, 2.0f, true, true, true, false, false, true, 0, true);
		new BlockProperty ((int)photo.blockID, 0.4f, false, true, false, false, false, false, 0, false);
		new BlockProperty ((int)lamp.blockID, 0f, false, true, false, false, false, false, 0, false);		
		
	}
	/// <summary>
	/// The same test as IsNormalCube. Both require IsTranslucent as well as a normal render, so the
	/// result depends on how the kind's isTranslucent is set or overridden.
	/// </summary>
	public bool IsBlockTopFacingSurfaceSolid()
	{
		return this.IsTranslucent() && this.RenderAsNormalBlock();
	}
	/// <summary>
	/// Reads isCollideWithEntity from the shared property. Subclasses may override it, for example
	/// to depend on state.
	/// </summary>
	public virtual bool IsCollideWithEntity() {
		return blockProperty.isCollideWithEntity;
	}
	/// <summary>
	/// Every kind counts as a cube unless a subclass overrides this.
	/// </summary>
	public virtual bool IsCube()
	{
		return true;
	}
	/// <summary>
	/// False by default. Whether a kind faces a direction is left to subclasses; the separate
	/// HasFrontFace lists are not consulted here.
	/// </summary>
	public virtual bool IsDirectional()
	{
		return false;
	}
	/// <summary>
	/// Covers only the two lava kinds, by type.
	/// </summary>
	public bool IsLava()
	{
		return this.type == BlockType.LavaStill || this.type == BlockType.LavaFlow;
	}
	/// <summary>
	/// Reads the isLiquid field, which no constructor sets. The static overload and IsLiquid22
	/// check the type instead and can give a different answer.
	/// </summary>
	public virtual bool IsLiquid() {
		return blockProperty.isLiquid;
	}
	/// <summary>
	/// True only for BlockType.Water. WaterStill and WaterFlow return false here, although IsWater
	/// counts them.
	/// </summary>
	public static bool IsLiquid(BlockType type) {
		return type == BlockType.Water;
	}
	/// <summary>
	/// Type check identical to the static IsLiquid, but on this instance's type.
	/// </summary>
	public bool IsLiquid22()
	{
		return this.type == BlockType.Water;
	}
	/// <summary>
	/// Gives the same result as IsBlockTopFacingSurfaceSolid.
	/// </summary>
	public bool IsNormalCube()
	{
		return this.IsTranslucent() && this.RenderAsNormalBlock();
	}
	/// <summary>
	/// Only a null reference counts. After InitializeAllBlocks, table lookups return air rather
	/// than null.
	/// </summary>
	public static bool IsNullBlock(Block block)
	{
		return block == null;
	}
	/// <summary>
	/// Treats only air, grass and water as passable. The static overload excludes eight more kinds,
	/// so, for example, a ladder is an obstacle here but not in IsObstacle(BlockType.Ladder).
	/// </summary>
	public bool IsObstacle()
	{
		return this.type != BlockType.Air && this.type != BlockType.Grass && this.type != BlockType.Water;
	}
	/// <summary>
	/// Everything except air, grass, the two water kinds listed, ladder, snow, flower, mushroom,
	/// water lily, vine and sapling counts as an obstacle. WaterStill is not in the list, so it
	/// counts as an obstacle.
	/// </summary>
	public static bool IsObstacle(BlockType type)
	{
		return type != BlockType.Air && type != BlockType.Grass && type != BlockType.Water && type != BlockType.WaterFlow && type != BlockType.Ladder && type != BlockType.Snow && type != BlockType.Flower && type != BlockType.Mushroom && type != BlockType.WaterLily && type != BlockType.Vine && type != BlockType.Sapling;
	}
	/// <summary>
	/// Reads a field that no constructor sets, so it is false unless it is assigned elsewhere or a
	/// subclass overrides this method.
	/// </summary>
	public virtual bool IsOpaqueCube() {
		return blockProperty.isOpaqueCube;
	}
	/// <summary>
	/// In InitBlockPropertys this is true for air, water, the liquids, snow, fire, grass, vine and
	/// the three hint kinds.
	/// </summary>
	public virtual bool IsReplaceable()
	{
		return this.blockProperty.isReplaceable;
	}
	/// <summary>
	/// Looks up the registered block for the type and tests whether it renders as a normal block. A
	/// null slot gives false. After InitializeAllBlocks, an empty slot holds air, whose flag is
	/// false. For example, Stone gives true and Gass gives false.
	/// </summary>
	public static bool IsSolid(BlockType type)
	{
		return Block.blocks[(int)type] != null && Block.blocks[(int)type].RenderAsNormalBlock();
	}
	/// <summary>
	/// Goes through the table rather than this instance's own property, so a duplicate instance
	/// that was refused registration answers with the registered block's settings.
	/// </summary>
	public bool IsSolid()
	{
		return Block.IsSolid(this.type);
	}
	/// <summary>
	/// Virtual, so subclasses can override it. The base returns the shared flag, which no
	/// constructor sets.
	/// </summary>
	public virtual bool IsTranslucent() {
		return blockProperty.isTranslucent;
	}
	/// <summary>
	/// True only for BlockType.Water, the same rule as the static IsLiquid.
	/// </summary>
	public static bool IsTransparent(BlockType type) {
		return type == BlockType.Water;
	}
	/// <summary>
	/// Counts all three water kinds, unlike IsLiquid22 and the static IsLiquid.
	/// </summary>
	public bool IsWater()
	{
		return this.type == BlockType.Water || this.type == BlockType.WaterStill || this.type == BlockType.WaterFlow;
	}
	/// <summary>
	/// No random updates by default. Subclasses that change over time override it.
	/// </summary>
	public virtual bool NeedRandomUpdate()
	{
		return false;
	}
	/// <summary>
	/// Not virtual. It always returns the shared needSpecifiedTool flag.
	/// </summary>
	public bool NeedSpecifiedTool() {
		return blockProperty.needSpecifiedTool;
	}
	/// <summary>
	/// False by default. Subclasses that need ticks override it along with UpdateTick.
	/// </summary>
	public virtual bool NeedUpdate()
	{
		return false;
	}
	/// <summary>
	/// Hook for subclasses after placement. The base does nothing.
	/// </summary>
	public virtual void OnBlockAdd(World world, int worldX, int worldY, int worldZ)
	{
	}
	/// <summary>
	/// Hook for subclasses when the block is removed. The base does nothing.
	/// </summary>
	public virtual void OnBlockDestroy(World world, int worldX, int worldY, int worldZ)
	{
	}
	/// <summary>
	/// Empty base hook for entity contact. Subclasses add the effect.
	/// </summary>
	public virtual void OnEntityCollidedWithBlock(World world, int worldX, int worldY, int worldZ, Entity entity)
	{
	}
	/// <summary>
	/// Empty base hook for an entity moving across the block.
	/// </summary>
	public virtual void OnEntityWalking(World world, int worldX, int worldY, int worldZ, Entity entity)
	{
	}
	/// <summary>
	/// Returns false, meaning the base block does nothing on a hit. Subclasses return their own
	/// result.
	/// </summary>
	public virtual bool OnHit(AABB hitAABB) {
		return false;
	}
	/// <summary>
	/// Empty base hook that receives the changed neighbour's id.
	/// </summary>
	public virtual void OnNeighborBlockChange(World world, int worldX, int worldY, int worldZ, int neightBlockId)
	{
	}
	/// <summary>
	/// Empty base hook called with the new metadata value.
	/// </summary>
	public virtual void OnSetBlockMetaData(World world, int worldX, int worldY, int worldZ, int metaData)
	{
	}
	/// <summary>
	/// Not virtual. Both IsSolid overloads use it through the table, so it throws for a kind whose
	/// property is still null.
	/// </summary>
	public bool RenderAsNormalBlock()
	{
		return this.blockProperty.renderAsNormalBlock;
	}
    /// <summary>
    /// Empty base tick. Subclasses override whichever overload their caller uses.
    /// </summary>
    public virtual void UpdateTick(World world, Chunk chunk, int x, int y, int z)
    {
    }
	/// <summary>
	/// Same as the other overload, with passedTicks also passed in. The base does nothing.
	/// </summary>
	public virtual void UpdateTick(World world, Chunk chunk, int x, int y, int z, int passedTicks)
	{
	}
    /// <summary>
    /// Converts between DiggingType and the one-byte materialID. The setter truncates the value to
    /// a byte.
    /// </summary>
    public DiggingType material
    {
        get
        {
            return (DiggingType)this.materialID;
        }
        set
        {
            this.materialID = (byte)value;
        }
    }
    /// <summary>
    /// Reads and writes blockID as a BlockType. Setting it after construction does not move the
    /// block to a new slot in blocks, and the slot it was registered in keeps pointing at it.
    /// </summary>
    public BlockType type
    {
        get
        {
            return (BlockType)this.blockID;
        }
        set
        {
            this.blockID = (byte)value;
        }
    }
}
