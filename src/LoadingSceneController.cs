/*
 * Boot scene. Awake prepares global data, the platform layer and the config readers, and logs a
 * numbered marker for each reader that fails. Start fits the UI height, initializes the save
 * systems in order and loads the main scene.
 */
using UnityEngine;

public class LoadingSceneController : MonoBehaviour
{
	public UIRoot uiRoot;	
	// Use this for initialization
	void Awake ()
	{
		GlobalData.InitialSettings();
		
		Platform.PlatformInit();
		
		if (!AchievementFileReader.SetAchievementAttribute())
			Debug.Log("11111");
		if (!MoneyFileReader.SetConsumableMoney())
			Debug.Log("22222");	
		if (!ItemFileReader.SetItemDrawing())
			Debug.Log("33333");
		if (!GlobalStringManager.Initialize())
			Debug.Log("444444");
	}
	
	void Start ()
	{		
		const int width = 800;
		const int height = 480;
		if(uiRoot != null)
		{
			// A screen taller than 800:480 keeps 800 units of width: 1024x768 gives 600.
			if(((float)Screen.height) / Screen.width > ((float)height) / width)
			{
				uiRoot.manualHeight = Mathf.RoundToInt((float)width / Screen.width * Screen.height);
			}
			else
			{
				uiRoot.manualHeight = height;
			}
		}
		
		SaveHelper.Init();
		
		//World Info must be loaded after SaveHelper are initialized
		WorldInfoManager.Init();
		
		GlobalDataFile.Init();
		
		Application.LoadLevel("main");
	}
}
