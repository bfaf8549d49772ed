/*
 * Registers two scene builders with EngineHost and builds the game scene in code: a Managers root
 * of singletons, the Player with its camera and hand, the World with its chunk prefab, and the
 * GameUI with every window. BuildGame's order matters because later steps read what earlier ones
 * set. Creatures come before their loot in Death, the package before Craft, and the HUD before the
 * windows that take it. The tutorial manager comes before Pause and Tutorial, and the camera,
 * input, HUD and map before Look. The helpers below fill the HUD, bars, sounds, icons, messages
 * and atlas tables.
 */
using System.Collections.Generic;
using UnityEngine;

// The "interlude" scene and the game scene.
public static partial class Scenes
{
	public const string Interlude = "interlude";
	public const string Game = "game";

	static void RegisterGame()
	{
		// The constants above are the keys that map each scene name to its builder.
		EngineHost.RegisterScene(Interlude, BuildInterlude);
		EngineHost.RegisterScene(Game, BuildGame);
	}

	static void BuildInterlude()
	{
		AddCamera();
		Root("Interlude").AddComponent<InterludeSceneController>();
	}

	// The world, the player with the camera and the hand, the scene singletons and the in-game UI.
	static void BuildGame()
	{
		GameObject managers = Root("Managers");
		managers.AddComponent<TimeManager>();
		// Sounds fills the audio manager's clip fields right after the component is added.
		Sounds(managers.AddComponent<AudioManager>());
		managers.AddComponent<DayNightCycleController>();
		managers.AddComponent<ChunkProvider>();
		BlockMaterials(managers.AddComponent<BlockMaterialController>());
		ItemMaterials(managers.AddComponent<ItemMaterialController>());
		managers.AddComponent<UIItemIconFactory>().textureIDEntrys = ItemIcons();
		// Particle prefabs go in a fixed order: TorchFire first, PortalLight second.
		managers.AddComponent<ParticleController>().prefabList = new GameObject[] { Prefab<ParticleSystem>("TorchFire"), Prefab<ParticleSystem>("PortalLight") };
		FallObjectController fall = managers.AddComponent<FallObjectController>();
		fall.prefabFallObjectBlock = FallObjectPrefab("FallObjectBlock");
		fall.prefabFallObjectPlane = FallObjectPrefab("FallObjectPlane");
		// Creatures builds the creature prefabs that Death later reads back from AnimalCreator.
		Creatures(managers);
		managers.AddComponent<MissionController>();
		IndicatorManager indicators = managers.AddComponent<IndicatorManager>();
		managers.AddComponent<AABBWireFrame>();

		GameObject player = Root("Player");
		EntityPlayer entityPlayer = player.AddComponent<EntityPlayer>();
		entityPlayer.Width = 0.6f;
		entityPlayer.Height = 1.8f;
		Transform camera = Child<Camera>(player, "Camera", true).transform;
		// The camera sits at 1.7 on the player's y axis, just under the 1.8 height set above.
		camera.localPosition = new Vector3(0, 1.7f, 0);
		// MainCamera is the tag that Unity's Camera.main looks up.
		camera.gameObject.tag = "MainCamera";
		entityPlayer.trCamera = camera;
		CameraController cameraController = camera.gameObject.AddComponent<CameraController>();
		cameraController.cameraHolder = camera;
		HandHolder hand = Child<HandHolder>(camera.gameObject, "HandHolder", true);
		// A model for each tool type, in ToolType order, hidden until held.
		hand.ojTools = new GameObject[(int)ToolType.Weapon + 1];
		for (int i = 0; i < hand.ojTools.Length; i++)
		{
			hand.ojTools[i] = new GameObject("tool" + i);
			hand.ojTools[i].transform.parent = hand.transform;
			hand.ojTools[i].SetActive(false);
		}
		// The held block's model and the flat model of a held item that is not a block or tool.
		hand.blockMeshFilter = Child<MeshFilter>(hand.gameObject, "blockMeshFilter", false);
		hand.blockMeshFilter.gameObject.AddComponent<MeshRenderer>();
		hand.itemPlane = Child<MeshFilter>(hand.gameObject, "itemPlane", false).gameObject;
		hand.itemPlane.AddComponent<MeshRenderer>();
		InputHandler input = player.AddComponent<InputHandler>();
		// The fall controller is given the hand's transform.
		fall.playerHandTr = hand.transform;

		GameObject world = Root("World");
		World w = world.AddComponent<World>();
		w.player = entityPlayer;
		w.handHolder = hand;
		w.chunkPrefab = EngineHost.CreatePrefab("Chunk");
		w.chunkPrefab.AddComponent<MeshFilter>();
		w.chunkPrefab.AddComponent<MeshRenderer>();
		// Each chunk instance gets a mesh, a renderer and its chunk component from this prefab.
		w.chunkPrefab.AddComponent<ChunkGameObject>();

		GameObject ui = Root("GameUI");
		ui.AddComponent<UIRoot>();
		GameSceneController game = ui.AddComponent<GameSceneController>();
		// The HUD is built first because the compass, the player status and several windows below
		// read game.uiPlaying.
		game.uiPlaying = Playing(ui);
		indicators.objCompass = Child<UISprite>(game.uiPlaying.gameObject, "objCompass", false).gameObject;
		indicators.compassNeedle = Child<UISprite>(indicators.objCompass, "compassNeedle", true).transform;
		// Takes the status component from the object that Playing created.
		entityPlayer.uiPlayerStatus = game.uiPlaying.objPlayerStatus.GetComponent<NewUIPlayerStatus>();
		Child<UILabel>(ui, "FPS", true).gameObject.AddComponent<FPS>();
		game.uiMessage = Messages(ui);
		game.diggingProgress = Child<DiggingProgress>(ui, "diggingProgress", false);
		game.uiPackage = Package(ui, game, entityPlayer);
		// Craft reads game.uiPackage, so it has to run after Package.
		Craft(game, ui);
		game.uiChest = ChestWindow(ui, game.uiPlaying);
		game.uiPortal = PortalWindow(ui, game);
		game.uiShop = ShopWindow(ui, game.uiPlaying);
		game.uiGainMagic = Combat(ui, game.uiPlaying, hand);
		game.uiInAppPurchase = Child<UIInAppPurchase>(ui, "uiInAppPurchase", false);
		game.uiPurchaseComfirmation = PurchaseConfirmation(ui);
		Death(game, ui, managers);
		game.uiMap = Child<UIPanel>(ui, "uiMap", false);
		// The mask tweens alpha from 1 to 0, so the screen fades in from black.
		game.blackMask = Child<UISprite>(ui, "blackMask", false).gameObject.AddComponent<TweenAlpha>();
		game.blackMask.from = 1;
		game.blackMask.to = 0;
		TutorialManager tutorialManager = Root("Tutorial").AddComponent<TutorialManager>();
		tutorialManager.inputHandler = input;
		// Pause takes the time manager and the tutorial manager created above.
		game.uiPause = Pause(ui, game, managers.GetComponent<TimeManager>(), tutorialManager);
		HomeButton(game);
		Tutorial(tutorialManager, ui, game);
		// The tutorials set their creatures when they start.
		EngineHost.LeaveEmpty(tutorialManager, "entityEnemy");
		EngineHost.LeaveEmpty(tutorialManager, "entityToBeTamed");
		EngineHost.LeaveEmpty(tutorialManager, "entitySummoned");
		// The tutorial's wheat ripens once the screen has come back from the dark.
		game.blackMask.onFinished.Add(new EventDelegate(tutorialManager, "ChangeAfterDark"));
		// Runs last, once the camera controller, input handler, HUD and map it takes all exist.
		Look(cameraController, input, game.uiPlaying, game.uiMap);
	}

	// The HUD: joystick, quick bar of six slots, money, health and food bars, the drop bar, the
	// player status and the boss bar.
	static NewUIPlaying Playing(GameObject ui)
	{
		NewUIPlaying playing = Child<NewUIPlaying>(ui, "uiPlaying", true);
		GameObject go = playing.gameObject;
		go.AddComponent<UIPanel>();
		playing.imgDropPercentage = Child<UISprite>(go, "imgDropPercentage", false);
		Child<UIEventListener>(go, "joyStick", true).gameObject.AddComponent<JoyStick>();
		playing.shortPackage = new GameObject("shortPackage");
		playing.shortPackage.transform.parent = go.transform;
		// Creates SHORT_BAR_COUNT slots, each a child named "item" + i under shortPackage.
		playing.itemEntrys = new NewUIItemPackageEntry[ItemPackage.SHORT_BAR_COUNT];
		for (int i = 0; i < playing.itemEntrys.Length; i++)
		{
			NewUIItemPackageEntry entry = Child<NewUIItemPackageEntry>(playing.shortPackage, "item" + i, true);
			entry.normalSpriteName = "slot";
			entry.selectedSpriteName = "slotSelected";
			entry.imgBack = entry.gameObject.AddComponent<UISprite>();
			// The back starts on the normal sprite; selectedSpriteName is the sprite for the other
			// state.
			entry.imgBack.spriteName = entry.normalSpriteName;
			entry.imgBt = Child<UISprite>(entry.gameObject, "imgBt", false);
			entry.txtNum = Child<UILabel>(entry.gameObject, "txtNum", false);
			entry.durabilityBar = Child<UIDurabilityBar>(entry.gameObject, "durabilityBar", false);
			entry.durabilityBar.imgBar = entry.durabilityBar.gameObject.AddComponent<UISprite>();
			entry.gameObject.AddComponent<UIEventListener>();
			UIPlayingItemButtonEvent button = entry.gameObject.AddComponent<UIPlayingItemButtonEvent>();
			button.uiPlaying = playing;
			// The button keeps its slot index, so a tap maps to that quick-bar slot.
			button.index = i;
			playing.itemEntrys[i] = entry;
		}
		playing.money = new GameObject("money");
		playing.money.transform.parent = go.transform;
		playing.txtCoins = Child<UILabel>(playing.money, "txtCoins", true);
		playing.txtGems = Child<UILabel>(playing.money, "txtGems", true);
		// Bar returns the container and hands back the back and fill sprites through out
		// parameters.
		playing.imgHealthContainer = Bar(go, "imgHealthContainer", out playing.imgHealthBack, out playing.imgHealth);
		playing.imgFoodContainer = Bar(go, "imgFoodContainer", out playing.imgFoodBack, out playing.imgFood);
		playing.objBossHealth = new GameObject("objBossHealth");
		playing.objBossHealth.transform.parent = go.transform;
		playing.imgBossHealth = Child<UISprite>(playing.objBossHealth, "imgBossHealth", true);
		playing.objPlayerStatus = Child<NewUIPlayerStatus>(go, "objPlayerStatus", true).gameObject;
		return playing;
	}

	// A bar: its frame with the back and the fill (named after the container without "Container").
	static UISprite Bar(GameObject parent, string name, out UISprite back, out UISprite fill)
	{
		UISprite container = Child<UISprite>(parent, name, true);
		// Names derive from the container: "imgHealthContainer" gives bar "imgHealth", children
		// "imgHealthBack" and "imgHealth", and the frame sprite "imgHealthFrame".
		string bar = name.Replace("Container", "");
		back = Child<UISprite>(container.gameObject, bar + "Back", true);
		fill = Child<UISprite>(container.gameObject, bar, true);
		container.spriteName = bar + "Frame";
		back.spriteName = bar + "Back";
		fill.spriteName = bar;
		return container;
	}

	// A sound for each thing the game plays.
	static void Sounds(AudioManager audio)
	{
		audio.buttonClip = Sound("button");
		audio.blockInterfaceClip = Sound("blockInterface");
		audio.blockWaterClip = Sound("blockWater");
		audio.arrowShootClip = Sound("arrowShoot");
		audio.pickUpClip = Sound("pickUp");
		audio.eatClip = Sound("eat");
		// One clip per enum value: with three digging types this makes dig0, dig1 and dig2.
		audio.digClips = Sounds("dig", System.Enum.GetValues(typeof(Block.DiggingType)).Length);
		// digFinish reuses the dig count, so both arrays index by the same digging type.
		audio.digFinishClips = Sounds("digFinish", audio.digClips.Length);
		audio.projectileMagicClips = Sounds("magic", System.Enum.GetValues(typeof(ProjectileType)).Length);
		audio.gainMagicClips = Sounds("gain", System.Enum.GetValues(typeof(GainType)).Length);
	}

	static AudioClip[] Sounds(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		// Each name is the prefix plus the index; a count of 0 gives an empty array.
		for (int i = 0; i < count; i++)
		{
			clips[i] = Sound(name + i);
		}
		return clips;
	}

	static AudioClip Sound(string name)
	{
		// The clip carries only its name.
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	// An icon sprite for every item and block.
	static TextureIDEntry[] ItemIcons()
	{
		List<TextureIDEntry> icons = new List<TextureIDEntry>();
		// Every id below MAX_ITEM_COUNT gets an icon if an item or a block is registered at that
		// id.
		for (int id = 0; id < Item.MAX_ITEM_COUNT; id++)
		{
			// The length check keeps ids past the end of the block table from indexing it.
			if (Item.itemList[id] != null || (id < Block.blocks.Length && Block.blocks[id] != null))
			{
				TextureIDEntry icon = new TextureIDEntry();
				icon.id = id;
				// The sprite name is "icon" plus the id, so id 5 gives "icon5".
				icon.spriteName = "icon" + id;
				icons.Add(icon);
			}
		}
		return icons.ToArray();
	}

	// The message panel: tutorial messages by size, three rising messages and the error messages,
	// all hidden until shown.
	static UIMessage Messages(GameObject ui)
	{
		UIMessage message = Child<UIMessage>(ui, "uiMessage", true);
		message.messagePosition = MessagePositions();
		// Three tutorial entries; the loop bound below has to match this size.
		message.tutorialMessageEntryList = new UITutorialMessageEntry[3];
		for (int i = 0; i < 3; i++)
		{
			message.tutorialMessageEntryList[i] = MessageEntry(message.gameObject, "tutorialMessageEntry" + i);
		}
		message.tutorialMessageEntryWithPic = MessageEntry(message.gameObject, "tutorialMessageEntryWithPic");
		message.entryOffset = 40;
		message.messageEntryList = new UIMessageEntry[3];
		for (int i = 0; i < 3; i++)
		{
			UIMessageEntry entry = Child<UIMessageEntry>(message.gameObject, "messageEntry" + i, false);
			entry.zoomAnimation = Zoom(entry.transform);
			entry.translateAnimation = new UIAnimationTranslate();
			entry.translateAnimation.target = entry.transform;
			// Rising messages move up on y at 200, with no motion on x or z.
			entry.translateAnimation.moveSpeed = new Vector3(0, 200, 0);
			message.messageEntryList[i] = entry;
		}
		message.errorMessageEntry = Child<UIErrorMessage>(message.gameObject, "errorMessageEntry", false);
		message.errorMessageEntry.zoomAnimation = Zoom(message.errorMessageEntry.transform);
		message.bigErrorMessageEntry = Child<UIErrorMessage>(message.gameObject, "bigErrorMessageEntry", false);
		message.bigErrorMessageEntry.zoomAnimation = Zoom(message.bigErrorMessageEntry.transform);
		return message;
	}

	static UIAnimationZoom Zoom(Transform target)
	{
		UIAnimationZoom zoom = new UIAnimationZoom();
		zoom.target = target;
		// Scales from 0.1 up to 1 on x and y, while z stays at 1 because its speed is zero.
		zoom.minScale = new Vector3(0.1f, 0.1f, 1);
		zoom.maxScale = Vector3.one;
		zoom.zoomSpeed = new Vector3(4, 4, 0);
		return zoom;
	}

	static GameObject Prefab<T>(string name) where T : Component
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		// The prefab carries one component of type T.
		prefab.AddComponent<T>();
		return prefab;
	}

	// A dropped item: the entity with its model's mesh on a child.
	static GameObject FallObjectPrefab(string name)
	{
		GameObject prefab = EngineHost.CreatePrefab(name);
		EntityFallObject entity = prefab.AddComponent<EntityFallObject>();
		// The mesh and renderer sit on a "model" child, not on the entity's own object.
		entity.modelMeshFilter = Child<MeshFilter>(prefab, "model", true);
		entity.modelMeshFilter.gameObject.AddComponent<MeshRenderer>();
		// The game sets the player when it picks the item up.
		EngineHost.LeaveEmpty(entity, "entityPlayer");
		return prefab;
	}

	// The block atlases: twelve textures of 8 x 8 tiles.
	static void BlockMaterials(BlockMaterialController controller)
	{
		// Twelve atlases, each paired with its own material and fall material.
		controller.materialCount = 12;
		controller.atlasList = new AtlasTexture[controller.materialCount];
		controller.materials = new Material[controller.materialCount];
		controller.fallMaterials = new Material[controller.materialCount];
		for (int i = 0; i < controller.materialCount; i++)
		{
			controller.atlasList[i] = new AtlasTexture();
			controller.atlasList[i].uv = new List<Rect>();
			for (int tile = 0; tile < 64; tile++)
			{
				// Tile t sits at column t % 8 and row t / 8, each 1/8 wide: tile 10 gives the rect
				// (0.25, 0.125, 0.125, 0.125).
				controller.atlasList[i].uv.Add(new Rect((tile % 8) / 8f, (tile / 8) / 8f, 1 / 8f, 1 / 8f));
			}
			// Each atlas gets separate materials for placed and falling blocks, both using the
			// Diffuse shader.
			controller.materials[i] = new Material(Shader.Find("Diffuse"));
			controller.fallMaterials[i] = new Material(Shader.Find("Diffuse"));
		}
	}

	// One tile of the item atlas (32 x 32 tiles) for each item that is not a block (an id no block
	// registered is an air slot).
	static void ItemMaterials(ItemMaterialController controller)
	{
		List<TextureUVUnion> uvs = new List<TextureUVUnion>();
		for (int id = 0; id < Item.MAX_ITEM_COUNT; id++)
		{
			// Skips an id whose block entry has that same id as its type; ids at or past the block
			// table's length always take a tile.
			if (Item.itemList[id] != null && (id >= Block.blocks.Length || (int)Block.blocks[id].type != id))
			{
				TextureUVUnion union = new TextureUVUnion();
				union.id = id;
				// uvs.Count is the next free tile, so tiles are packed in id order with no gaps:
				// the item at Count 33 sits at column 1, row 1.
				union.uv = new Rect((uvs.Count % 32) / 32f, (uvs.Count / 32) / 32f, 1 / 32f, 1 / 32f);
				uvs.Add(union);
			}
		}
		controller.itemUVArray = uvs.ToArray();
	}
}
