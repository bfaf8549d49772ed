using UnityEngine;

/// <summary>
/// The game scene's world: owns the map of loaded chunks and the helpers that change it, keeps the
/// floating origin (centerAxis: scene position = block position - centerAxis) and the stage flags.
/// </summary>
public class World : MonoInstance<World>
{
	/// <summary>
	/// Whether LightProcessor lights chunk lists on several threads.
	/// </summary>
	public static bool isUseMultiThread = true;

	/// <summary>
	/// Shader brightness ("_Light") for each light level 0..15.
	/// </summary>
	public static float[] lightValue = CreateLightValues();

	public Map map;
	public EntityPlayer player;
	public HandHolder handHolder;
	public ItemPackage itemPackage;
	public FoodPackage foodPackage;
	public FlowerPackage flowerPackage;
	public FurnaturePackage furnaturePackage;
	public ToolPackage toolPackage;
	public TamedEntityManager tamedEntityManager;
	public PortalController portalController;
	public BlockRemover blockRemover;
	public BlockAdder blockAdder;
	public LightProcessor lightProcessor;
	public MeshGenerator meshGenerator;
	public ItemMeshGenerator itemMeshGenerator;
	public Shop shop;
	public System.Random worldRandom;

	public Vector3i centerAxis;
	/// <summary>
	/// The centerAxis that saved entity positions are relative to.
	/// </summary>
	public Vector3i oldCenterAxis;
	public Vector3 playerSpawnPositionInBossStage;
	public int bossStageSeed;
	public int dungeonIndex;

	public bool isTutorial;
	public bool isInBossStage;
	public bool isLoaded;

	private volatile bool backgroundThreadWorking;
	private volatile bool needUpdateSkyLight;

	/// <summary>
	/// True while the background thread loads, lights or meshes chunks.
	/// </summary>
	public bool IsBackgroundThreadWorking
	{
		get
		{
			return backgroundThreadWorking;
		}
	}

	/// <summary>
	/// True while the sky light still has to be recalculated.
	/// </summary>
	public bool NeedUpdateSkyLight
	{
		get
		{
			return needUpdateSkyLight;
		}
	}

	private static float[] CreateLightValues()
	{
		// Each level below full is a fifth darker than the one above.
		float[] values = new float[16];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = Mathf.Pow(0.8f, 15 - i);
		}
		return values;
	}

	public void CancelDropItem()
	{
		throw new System.NotImplementedException();
	}

	/// <summary>
	/// Places the current block of the hand at a scene point (just inside the cell to fill).
	/// </summary>
	public void AddBlockAt(Vector3 localPoint)
	{
		throw new System.NotImplementedException();
	}

	public void TransportPlayer(Vector3 position)
	{
		throw new System.NotImplementedException();
	}

	public void EnterBossStage(DungeonPortalInfo portalInfo, int index)
	{
		throw new System.NotImplementedException();
	}

	public int GetSurvivedDays()
	{
		throw new System.NotImplementedException();
	}
}
