/*
 * Portal window that lists the player's portals under two tabs, main and dungeon. Initialize must
 * run before any Show, because it creates the entry list that InstanceItems grows and the refresh
 * methods walk. Show finds the portal at a given key and lists the other active portals of the
 * current tab. Selecting an entry highlights it and, on the dungeon tab, fills the requirements
 * and rewards panel. Entering a main portal teleports the player near it, while entering a dungeon
 * starts the boss stage and remembers the dungeon's index for ShowInBossStage.
 */
using UnityEngine;

public class UIPortal : NewUIBase {
	/// <summary>
	/// Rows are created in blocks of this size.
	/// </summary>
	private const int MIN_PORTAL_ENTRYS_COUNT = 5;
	
	public UIPanel uiPanel;
	
	public PortalController portalController;
	
	public UIScrollView portalList;
	
	public Transform listFirstPos;
	public float listOffset;
	
	public GameObject portalEntryPrefab;
	public UISprite imgCrystal;
	public UIInput inputField;
	
	/// <summary>
	/// The portal the window was opened at. It is left out of the list, and its name and active
	/// state drive the crystal icon and the input field.
	/// </summary>
	private PortalInfo currentPortalInfo;
	/// <summary>
	/// Pooled list rows. Each row's index field holds a position in the controller's portal list,
	/// which can differ from the row number because skipped portals leave gaps.
	/// </summary>
	private System.Collections.Generic.List<UIPortalEntry> uiPortalEntrys;

	public GameObject portalState;
	public GameObject dungeonDescription;
	
	public UISprite mainBackground;
	public UISprite mainTitle;
	
	public UISprite dungeonBackground;
	public UISprite dungeonTitle;
	public UIButton btDungeonTab;
	
	public UILabel txtDungeonDescription;
	public UILabel txtDungeonLevelLimited;
	
	public GameObject objNormalRewards;
	public GameObject objCoinRewards;
	
	public NewUIItemPackageEntry[] dungeonRequirements;
	public NewUIItemPackageEntry[] dungeonRewards;
	public UILabel coinRewards;
	
	public string normalTabSpriteName;
	public string highLightTabSpriteName;
	
	public string normalMainTitleSpriteName;
	public string highLightMainTitleSpriteName;
	
	public string normalDungeonTitleSpriteName;
	public string highLightDungeonTitleSpriteName;
	
	private PortalType portalType;
	
	private int dungeonPortalIndex;
	
	public UISprite imgPortalState;
	public UISprite imgPortalEnter;
	public UISprite imgPortalEnterTitle;

	public UISprite imgTabDungeon;
	public UISprite imgDungeonTitle;

	public GameObject buttonMask;
	public GameObject itemListButtonMask;


	/// <summary>
	/// Row number in uiPortalEntrys of the selected entry, or -1 when none is selected. Shown rows
	/// are filled from row 0 in order, so this matches the count used while refreshing.
	/// </summary>
	private int currentSelectedIndex;
	
	public void ChangePortalState(){
		// Nothing happens while the player is in the boss stage.
		if (!MonoInstance<World>.instance.isInBossStage){
			ItemPackage package = MonoInstance<World>.instance.itemPackage;
			// Toggling an active portal removes its base block and returns one amethyst ore, but
			// only when the capacity check returns zero or below. Toggling an inactive portal
			// tries to build it.
			if (currentPortalInfo.isActive){
				if (package.CheckPackageCapacityForAddItem(Item.amethystOre.id, 1) <= 0) {
					portalController.Destroy(currentPortalInfo.key, BlockType.PortalBase);
					package.AddItem(Item.amethystOre.id, 1, -1);
				}
				else {
					MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_package_full"]);
				}
			}
			else {
				portalController.TryCreate(currentPortalInfo.key);
			}
			RefreshPortalList();
		}
	}
	
	private void ClearDungeonInfo(){
		string content = string.Empty;
		txtDungeonLevelLimited.text = content;
		txtDungeonDescription.text = content;
		
		NGUITools.SetActive(objCoinRewards, false);
		
		for (int i = 0; i < dungeonRequirements.Length; i++){
			dungeonRequirements[i].Hide();
		}
		for (int i = 0; i < dungeonRewards.Length; i++){
			dungeonRewards[i].Hide();
		}
	}
	
	public int CurrentSelected(){
		return currentSelectedIndex;
	}
	
	public void EnterCurrentSelectedPortal(){
		if (currentSelectedIndex < 0){
			MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_portal_not_select"]);
		}
		else {
			// The loop only locates the selected row. A row whose isActived flag is false shows an
			// error worded for the current tab instead of transporting.
			for (int i = 0; i < uiPortalEntrys.Count; i++){
				if (i == currentSelectedIndex){
					if (uiPortalEntrys[i].isActived){
						// Passes the row's portal-list index, not its row number.
						TransportTo(uiPortalEntrys[i].index);
					}
					else {
						//Ask for a message
						if (portalType == PortalType.Main){
							MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_portal_unative"]);
						}
						else {
							MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_dungeon_unsatisfied"]);
						}
					}
					break;
				}
			}
		}
	}
	
	public PortalType GetCurrentPortalType(){
		return portalType;
	}
	
	public UIPortalEntry GetFirstPortalEntry(){
		return uiPortalEntrys[0];
	}
	#region Ctrl
	public void Initialize(PortalController portalController){
		uiPortalEntrys = new System.Collections.Generic.List<UIPortalEntry>();
		this.portalController = portalController;
		
		// A rename takes effect when the input field is submitted.
		inputField.onSubmit.Add(new EventDelegate(OnInputFinished));
	}
	#endregion Ctrl
	#region SpawnInstance
	private void InstanceItems(){
		System.Collections.Generic.List<PortalInfo> mainPortals = portalController.GetPortalList(PortalType.Main);
		System.Collections.Generic.List<PortalInfo> dungeonPortals = portalController.GetPortalList(PortalType.Dungeon);
		int portalsCount = mainPortals.Count;
		if (portalsCount < dungeonPortals.Count){
			portalsCount = dungeonPortals.Count;
		}
		int itemsNumberInstance = 0;
		if (uiPortalEntrys.Count < portalsCount){
			// Rounds the pool up past the larger tab's portal count to a multiple of 5 and creates
			// only the missing rows. With 7 portals and 0 rows, (7/5+1)*5 = 10 rows are added.
			// With 10 portals and 5 rows, 15-5 = 10 are added. With 10 portals and 10 rows, none
			// are added.
			itemsNumberInstance = (portalsCount/MIN_PORTAL_ENTRYS_COUNT + 1) * MIN_PORTAL_ENTRYS_COUNT - uiPortalEntrys.Count;
		}
		
		int currentCount = uiPortalEntrys.Count;
		for (int i = 0; i < itemsNumberInstance; i++){
			GameObject item = NGUITools.AddChild(portalList.gameObject, portalEntryPrefab);
			item.transform.localPosition = listFirstPos.localPosition + 
				new Vector3(0, listOffset * (i + currentCount), 0);
			UIPortalEntry portalEntry = item.GetComponent<UIPortalEntry>();
			portalEntry.uiPortal = this;
			
			uiPortalEntrys.Add(portalEntry);
		}
	}
	#endregion SpawnInstance

	public bool IsActived(){
	    return currentPortalInfo.isActive;
	}

	#region UICallBacks
	private void OnInputFinished(){
		// Overwrites the stored name in place by truncating it to zero and appending the input
		// text.
		currentPortalInfo.name.Length = 0;
		currentPortalInfo.name.Append(inputField.value);
	}
	#endregion UICallBacks
	
	#region RefreshUI
	private void RefreshDungeonInfo(){
		if (currentSelectedIndex < 0){
			ClearDungeonInfo();
		}
		else {
			// Converts the selected row into its portal-list index before looking up dungeon data.
			int portalIndex = uiPortalEntrys[currentSelectedIndex].index;
			// An entry that is not a dungeon portal, or has no dungeon data, leaves the panel
			// unchanged.
			DungeonPortalInfo dungeonPortalInfo = portalController.GetPortalList(portalType)[portalIndex] as DungeonPortalInfo;
			if (dungeonPortalInfo != null && dungeonPortalInfo.dungeonInfo != null){
				DungeonInfo info = dungeonPortalInfo.dungeonInfo;
				txtDungeonDescription.text = info.description;
				txtDungeonLevelLimited.text = info.levelLimit.ToString();
				
				//setup dungeon requirements
				int showCount = Mathf.Min(info.consumableItems.Count, dungeonRequirements.Length);
				for (int i = 0; i < dungeonRequirements.Length; i++){
					if (i < showCount){
						dungeonRequirements[i].Show();
						
						ItemPackage itemPackage = MonoInstance<World>.instance.itemPackage;
						NewUIItemPackageEntry entry = dungeonRequirements[i];
						DungeonInfo.ItemUnion item = info.consumableItems[i];
						entry.txtNum.text = item.count.ToString();
						//get the number of this item
						int currentHaveCount = itemPackage.GetItemCount(item.id);
						
						// Replaces the count set above with owned/required, so owning 3 of 5 reads
						// "3/5".
						entry.txtNum.text = currentHaveCount + "/" + item.count;
						
						//get the texture
						entry.imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[item.id];
					}
					else {
						dungeonRequirements[i].Hide();
					}
				}
				
				//show reward
				if ( info.coinRewards > 0){
					NGUITools.SetActive(objCoinRewards, true);
					NGUITools.SetActive(objNormalRewards, false);
					
					coinRewards.text = "x" + info.coinRewards;
				}
				else {
					NGUITools.SetActive(objCoinRewards, false);
					NGUITools.SetActive(objNormalRewards, true);
					
					showCount = Mathf.Min(info.uniqueDropoutItemIDs.Count, dungeonRewards.Length);
					for (int i = 0; i < dungeonRewards.Length; i++){
						if (i < showCount){
							dungeonRewards[i].Show();
							dungeonRewards[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[info.uniqueDropoutItemIDs[i]];
						}
						else {
							dungeonRewards[i].Hide();
						}
					}
				}
			}
		}
	}
	
	private void RefreshPortalList(){
		System.Collections.Generic.List<PortalInfo> portalList = portalController.GetPortalList(portalType);
		// ptr walks the controller's portal list while i walks the rows, and count numbers the
		// rows filled so far.
		int ptr = 0;
		int count = 0;
		for (int i = 0; i < uiPortalEntrys.Count; i++){
			if (ptr < portalList.Count){
				// The opening portal and inactive portals are skipped without using up a row,
				// which is why i is stepped back. Example: for [A current, B inactive, C, D], row
				// 0 gets C (index 2), row 1 gets D (index 3), and the remaining rows are hidden.
				if (portalList[ptr] == currentPortalInfo) {
					ptr ++;
					i --;
					continue;
				}
				if (!portalList[ptr].isActive){
					ptr ++;
					i --;
					continue;
				}
				if (portalType == PortalType.Main){
					// A main-tab row is usable when the current portal is active. A dungeon row
					// also needs the controller's dungeon state check to pass.
					uiPortalEntrys[i].ResetPortal(ptr, portalList[ptr++].name.ToString(), currentPortalInfo.isActive, count == currentSelectedIndex);
				}
				else {
					uiPortalEntrys[i].ResetPortal(ptr, portalList[ptr].name.ToString(), portalController.CheckDungeonPortalState(portalList[ptr]) && currentPortalInfo.isActive, count == currentSelectedIndex);
					ptr ++;
				}
				count ++;
			}
			else {
				uiPortalEntrys[i].Hide();
			}
		}
		
		//setup state
		imgCrystal.enabled = currentPortalInfo.isActive;
		inputField.defaultText = currentPortalInfo.name.ToString();
		inputField.value = currentPortalInfo.name.ToString();
		inputField.label.text = currentPortalInfo.name.ToString();
		uiPanel.RebuildAllDrawCalls();
	}
	
	private void RefreshPortalList(Vector3i key){
		// Searches the current tab's list for the portal at key. If none is found, the whole
		// portal interface is closed instead of refreshed.
		currentPortalInfo = null;
		System.Collections.Generic.List<PortalInfo> portalList = portalController.GetPortalList(portalType);
		for (int i = 0; i < portalList.Count; i++){
			if (portalList[i].key == key){
				currentPortalInfo = portalList[i];
				break;
			}
		}
		
		if (currentPortalInfo == null){
			MonoInstance<GameSceneController>.instance.HidePortalInterface();
		}
		else {
			RefreshPortalList();
		}
	}
	#endregion RefreshUI
	
	public void SetSelect(UIPortalEntry portalEntry){
		MonoInstance<AudioManager>.instance.PlayButtonSound();
		bool needRefreshInfo = false;
		for (int i = 0; i < uiPortalEntrys.Count; i++){
			if (uiPortalEntrys[i] == portalEntry){
				//select this portal
				if (currentSelectedIndex != i){
					needRefreshInfo = true;
				}
				
				currentSelectedIndex = i;
				break;
			}
		}
		
		if (needRefreshInfo){
			if (portalType == PortalType.Dungeon){
				RefreshDungeonInfo();
			}
			RefreshPortalList();
		}
	}
	
	public void Show(Vector3i key){
		btDungeonTab.isEnabled = true;
		inputField.isEnabled = true;

		InstanceItems();
		
		base.Show();

		// The list stays interactive outside the tutorial or once the tutorial has unlocked
		// portals. Otherwise scrolling is disabled until UnlockPortal re-enables it.
		if (!MonoInstance<World>.instance.isTutorial || MonoInstance<TutorialManager>.instance.unlockPortal)
		{
			buttonMask.active = false;
			itemListButtonMask.active = false;
		}
		else
		{
			portalList.enabled = false;
		}
		
		portalType = PortalType.Main;
		mainBackground.spriteName = highLightTabSpriteName;
		mainTitle.spriteName = highLightMainTitleSpriteName;
		
		dungeonBackground.spriteName = normalTabSpriteName;
		dungeonTitle.spriteName = normalDungeonTitleSpriteName;
		
		portalList.ResetPosition();
		
		// Show always opens on the main tab with nothing selected.
		currentSelectedIndex = -1;
		
		RefreshPortalList(key);
		
		NGUITools.SetActive(dungeonDescription, false);
		NGUITools.SetActive(portalState, true);
	}
	public void ShowInBossStage()
	{
		// In the boss stage, the dungeon tab and renaming are disabled.
		btDungeonTab.isEnabled = false;
		inputField.isEnabled = false;

		InstanceItems();
		
		base.Show();

		if (!MonoInstance<World>.instance.isTutorial || MonoInstance<TutorialManager>.instance.unlockPortal)
		{
			buttonMask.active = false;
			itemListButtonMask.active = false;
		}
		
		portalType = PortalType.Main;
		mainBackground.spriteName = highLightTabSpriteName;
		mainTitle.spriteName = highLightMainTitleSpriteName;
		
		dungeonBackground.spriteName = normalTabSpriteName;
		dungeonTitle.spriteName = normalDungeonTitleSpriteName;
		
		portalList.ResetPosition();
		
		currentSelectedIndex = -1;
		
		// The current portal is the dungeon entered earlier, read from the dungeon list by the
		// index stored in TransportTo, even though the main tab is shown.
		currentPortalInfo = portalController.GetPortalList(PortalType.Dungeon)[dungeonPortalIndex];
		
		RefreshPortalList();
		
		NGUITools.SetActive(dungeonDescription, false);
		NGUITools.SetActive(portalState, true);
	}
	
	public void SwitchTab(PortalType type){
		// Choosing the tab that is already open does nothing. Switching tabs resets the scroll
		// position, clears the selection and rebuilds the list.
		if (type != portalType){
			portalType = type;
			
			if (type == PortalType.Main){
				NGUITools.SetActive(portalState, true);
				NGUITools.SetActive(dungeonDescription, false);
				
				mainBackground.spriteName = highLightTabSpriteName;
				mainTitle.spriteName = highLightMainTitleSpriteName;
				
				dungeonBackground.spriteName = normalTabSpriteName;
				dungeonTitle.spriteName = normalDungeonTitleSpriteName;
				
			}
			else {
				NGUITools.SetActive(portalState, false);
				NGUITools.SetActive(dungeonDescription, true);
				
				
				mainBackground.spriteName = normalTabSpriteName;
				mainTitle.spriteName = normalMainTitleSpriteName;
				
				dungeonBackground.spriteName = highLightTabSpriteName;
				dungeonTitle.spriteName = highLightDungeonTitleSpriteName;
				
				ClearDungeonInfo();
			}
			
			portalList.ResetPosition();
			currentSelectedIndex = -1;
			
			RefreshPortalList();
		}
	}
	
	public void TransportTo(int index){
		if (portalType == PortalType.Main){
			//transport
			Vector3 spawnPos = (Vector3)portalController.GetPortalList(portalType)[index].key + new Vector3(Random.Range(-0.5f, 1.5f), 1f, Random.Range(-0.5f, 1.5f));
			MonoInstance<World>.instance.TransportPlayer(spawnPos);
			
			MonoInstance<GameSceneController>.instance.HidePortalInterface();
		}
		else {
			//enter dungeon stage
			dungeonPortalIndex = index;
			System.Collections.Generic.List<PortalInfo> portalList = portalController.GetPortalList(portalType);
			MonoInstance<World>.instance.EnterBossStage(portalList[index] as DungeonPortalInfo, index);
			MonoInstance<GameSceneController>.instance.HidePortalInterface();
		}
	}

	public void UnlockPortal()
	{
		buttonMask.active = false;
		itemListButtonMask.active = false;
		
		portalList.enabled = true;
	}

}
