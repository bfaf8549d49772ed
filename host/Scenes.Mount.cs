using System.Collections.Generic;
using UnityEngine;

// The mounts: the taming and riding values of a creature for each mount of Animal_Feeding (the
// horse is the creatures' own, the others are made here), the package window's mount tab and the
// HUD button that dismounts or summons.
public static partial class Scenes
{
	// The creature of each mount slot, in Animal_Feeding's order (its ids are the type's index).
	static readonly AnimalType[] MountTypes = { AnimalType.animal2, AnimalType.animal3, AnimalType.animal4, AnimalType.animal5,
		AnimalType.horse, AnimalType.animal7, AnimalType.animal9, AnimalType.animal10 };
	// The food that tames each, the first of its feed list in Animal_Feeding.
	static readonly int[] MountTameFoods = { 322, 282, 284, 306, 290, 319, 321, 290 };

	static NewUITabMount Mounts(GameObject package, GameSceneController game)
	{
		MountCreatures();
		MountButton(game.uiPlaying);
		return MountTab(package);
	}

	static void MountCreatures()
	{
		AnimalCreator creator = EngineHost.Find("Managers").GetComponent<AnimalCreator>();
		EntityFactory factory = creator.GetComponent<EntityFactory>();
		List<Entity> templates = new List<Entity>(factory.entityPrefabs);
		GameObject[] prefabs = creator.prefabListFacade.prefabs;
		for (int i = 0; i < MountTypes.Length; i++)
		{
			EntityLiving mount;
			if (prefabs[(int)MountTypes[i]] == null)
			{
				mount = Creature<EntityHorse>(prefabs, MountTypes[i], 1f, 1.6f, 10);
				templates.Add(mount);
			}
			else
			{
				mount = prefabs[(int)MountTypes[i]].GetComponent<EntityLiving>();
			}
			mount.isRidable = true;
			mount.feedItemID = MountTameFoods[i];
			mount.tamingSucceedFavorability = 3;
			mount.maxTamingFavorability = 5;
			mount.tamingFavorabilityReduceSpeed = 0.1f;
			mount.feedTimeInterval = 0.5f;
			mount.initTamingProbability = 60;
			mount.tamingProbabilityInc = 40;
			mount.ridingSpeedForward = 8f;
			mount.saddle = Child<MeshRenderer>(mount.gameObject, "saddle", true);
			mount.saddle.enabled = false;
		}
		factory.entityPrefabs = templates.ToArray();
	}

	// The HUD's mount button with its two faces.
	static void MountButton(NewUIPlaying playing)
	{
		UISprite button = SpriteChild(playing.gameObject, "objBtMount", "btMount", true);
		button.gameObject.AddComponent<UIEventListener>();
		button.gameObject.AddComponent<UIPlayingDismountButtonEvent>();
		playing.objBtMount = button.gameObject;
		playing.imgSummon = SpriteChild(button.gameObject, "imgSummon", "summon", true);
		playing.imgDismount = SpriteChild(button.gameObject, "imgDismount", "dismount", true);
	}

	// The mount tab: a page button for each mount with the arrows, the mount's model, the unlock
	// panel of a locked mount, the favour, feed and summon choice of an unlocked one, and the feed
	// list over a backdrop that closes it.
	static NewUITabMount MountTab(GameObject package)
	{
		NewUITabMount tab = Child<NewUITabMount>(package, "uiTabMount", false);
		GameObject go = tab.gameObject;
		// The tab takes the world's manager when it opens.
		EngineHost.LeaveEmpty(tab, "tamedEntityManager");
		tab.feedSpriteName = "feed";
		tab.coinSpriteName = "ui_image_jingbi";
		tab.gemSpriteName = "ui_image_baoshi";
		GameObject pages = Node(go, "pages");
		tab.pageFlag = new UIMountPageButtonEvent[TamedEntityManager.MOUNT_COUNT];
		tab.tamedEntityModels = new TamedEntityModel[TamedEntityManager.MOUNT_COUNT];
		Material shadow = new Material(Shader.Find("Diffuse"));
		shadow.name = "shadow";
		shadow.color = new Color(0, 0, 0);
		for (int i = 0; i < tab.pageFlag.Length; i++)
		{
			UIMountPageButtonEvent page = Child<UIMountPageButtonEvent>(pages, "page" + i, true);
			page.gameObject.AddComponent<UIEventListener>();
			page.index = i;
			page.lockSpriteName = "mountLock";
			page.normalSpriteaName = "mount" + i;
			tab.pageFlag[i] = page;

			TamedEntityModel model = Child<TamedEntityModel>(go, "model" + i, false);
			model.modelRenderers = new Renderer[] { Child<MeshRenderer>(model.gameObject, "mesh", true) };
			model.normalMaterial = new Material(Shader.Find("Diffuse"));
			model.normalMaterial.name = "mount" + i;
			model.shadowMaterial = shadow;
			tab.tamedEntityModels[i] = model;
		}
		tab.pagePrev = MountArrow(go, "pagePrev", UIMountArrowButtonEvent.ArrowType.Prev);
		tab.pageNext = MountArrow(go, "pageNext", UIMountArrowButtonEvent.ArrowType.Succ);

		tab.lockedGroup = Node(go, "lockedGroup");
		tab.imgTameItem = SpriteChild(tab.lockedGroup, "imgTameItem", "", true);
		tab.unlockMoneyType = SpriteChild(tab.lockedGroup, "unlockMoneyType", "", true);
		tab.unlockPrice = Child<UILabel>(tab.lockedGroup, "unlockPrice", true);
		MountTabButton(tab.lockedGroup, "btBuy", "btBuy", tab, "BuySelectedMount");

		tab.unlockedGroup = Node(go, "unlockedGroup");
		tab.imgFavorBack0 = SpriteChild(tab.unlockedGroup, "imgFavorBack0", "favorBack0", true);
		tab.imgFavorBack1 = SpriteChild(tab.unlockedGroup, "imgFavorBack1", "favorBack1", true);
		tab.imgFavorBack2 = SpriteChild(tab.unlockedGroup, "imgFavorBack2", "favorBack2", true);
		tab.uiSummoningFavorability = SpriteChild(tab.unlockedGroup, "uiSummoningFavorability", "favor", true);
		tab.uiSummoningLackFavorability = SpriteChild(tab.unlockedGroup, "uiSummoningLackFavorability", "favorLack", true);
		tab.imgFeedItem = MountTabButton(tab.unlockedGroup, "imgFeedItem", "feed", tab, "HandleFeedButtonEvent");
		tab.txtFeedCount = Child<UILabel>(tab.imgFeedItem.gameObject, "txtFeedCount", true);
		tab.imgSummonBack = MountTabButton(tab.unlockedGroup, "imgSummonBack", "btSummon", tab, "SelectSummoningMount");
		tab.selectedMountFlag = SpriteChild(tab.imgSummonBack.gameObject, "selectedMountFlag", "check", true);

		tab.ojDialogFeedList = Node(go, "ojDialogFeedList");
		tab.ojDialogFeedList.SetActive(false);
		GameObject backdrop = SpriteChild(tab.ojDialogFeedList, "imgBackground", "dialogBack", true).gameObject;
		backdrop.AddComponent<UIEventListener>();
		backdrop.AddComponent<UIMountFeedBackgroundTouchEvent>();
		tab.feedItemList = Child<UIScrollView>(tab.ojDialogFeedList, "feedItemList", true);
		tab.feedListOffset = 100;
		tab.prefabFeedEntry = EngineHost.CreatePrefab("MountFeedEntry");
		Slot(tab.prefabFeedEntry).imgBt.gameObject.AddComponent<UIEventListener>();
		return tab;
	}

	static UIButton MountArrow(GameObject parent, string name, UIMountArrowButtonEvent.ArrowType type)
	{
		UIButton arrow = Child<UIButton>(parent, name, true);
		arrow.gameObject.AddComponent<UIEventListener>();
		arrow.gameObject.AddComponent<UIMountArrowButtonEvent>().type = type;
		return arrow;
	}

	static UISprite MountTabButton(GameObject parent, string name, string spriteName, NewUITabMount tab, string method)
	{
		UISprite sprite = SpriteChild(parent, name, spriteName, true);
		sprite.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(tab, method));
		return sprite;
	}
}
