using UnityEngine;

/// <summary>
/// The short scene between the menu and the game: it loads the game's tables the first time
/// through, then goes on to the game scene or back to "main", as GlobalData.interludeType says.
/// </summary>
public class InterludeSceneController : MonoBehaviour
{
	private static bool tablesLoaded;

	void Awake()
	{
		if (!tablesLoaded)
		{
			tablesLoaded = true;
			Block.InitBlockPropertys();
			Block.InitializeAllBlocks();
			// The material table first: the tool descriptions read its dig speeds.
			// Each reader logs its own failure.
			ItemFileReader.SetItemMaterial();
			ItemFileReader.SetItemBasic();
			ItemFileReader.SetItemCompound();
		}
	}

	void Start()
	{
		if (GlobalData.interludeType == GlobalData.InterludeType.ToGame)
		{
			Application.LoadLevel("game");
		}
		else
		{
			Application.LoadLevel("main");
		}
	}
}
