using UnityEngine;

/// <summary>
/// The in-game HUD: quick bar, joystick, buttons, money, health and food.
/// </summary>
public class NewUIPlaying : MonoBehaviour
{
	public static NewUIPlaying _instance;

	public JoyStick joyStick;

	public GameObject buttonMask;
	public GameObject btPause;
	public GameObject btPackage;
	public GameObject objBtMount;
	public GameObject buttons;
	public GameObject money;
	public GameObject shortPackage;
	public GameObject testView;
	public GameObject objPlayerStatus;
	public GameObject objBossHealth;
	public GameObject objMissionHint;

	/// <summary>
	/// The six quick bar slots; slot i shows slot i of the item package, which the other packages
	/// link their items into.
	/// </summary>
	public NewUIItemPackageEntry[] itemEntrys;

	public UILabel txtCoins;
	public UILabel txtGems;

	public UISprite imgPackage;
	public UISprite imgDismount;
	public UISprite imgSummon;
	public UISprite imgFood;
	public UISprite imgFoodBack;
	public UISprite imgFoodContainer;
	public UISprite imgHealth;
	public UISprite imgHealthBack;
	public UISprite imgHealthContainer;
	/// <summary>
	/// The mana bar: what is left for magic and gains.
	/// </summary>
	public UISprite imgMana;
	public UISprite imgBossHealth;
	/// <summary>
	/// The bar that fills while the held stack is kept pressed to drop it.
	/// </summary>
	public UISprite imgDropPercentage;

	void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		// The tutorials show health, food and the mount button when they teach them.
		bool isTutorial = MonoInstance<World>.instance.isTutorial;
		NGUITools.SetActive(imgHealthContainer.gameObject, !isTutorial);
		NGUITools.SetActive(imgFoodContainer.gameObject, !isTutorial);
		NGUITools.SetActive(objBtMount, !isTutorial);
		NGUITools.SetActive(objBossHealth, false);
		NGUITools.SetActive(objMissionHint, false);
		HideDropPercentage();
		RefreshMoney();
		RefreshShortPackage();
		SetSelect(ItemPackage.IsSelected, false);
	}

	void Update()
	{
		EntityPlayer player = MonoInstance<World>.instance.player;
		imgHealth.fillAmount = player.GetHealth() / player.maxHealth;
		imgFood.fillAmount = (float)player.hungerController.foodLevel / HungerController.MAX_FOOD_LEVEL;
		imgMana.fillAmount = player.skillManager.Mana / SkillManager.MAX_MANA;
		// The mount button shows what it does now: dismount while riding, else summon.
		if (objBtMount.activeSelf && imgDismount.gameObject.activeSelf != player.isRiding)
		{
			ShowMountButton();
		}
	}

	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
		RefreshMoney();
		RefreshShortPackage();
		SetSelect(ItemPackage.IsSelected, false);
	}

	public void Hide()
	{
		MonoInstance<World>.instance.CancelDropItem();
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>
	/// Selects quick bar slot index and puts its item in the hand; the flag says whether the player
	/// pressed it (a press that is kept drops the stack, see HandHolder).
	/// </summary>
	public void SetSelect(int index, bool isPressed)
	{
		if (index < 0 || index >= itemEntrys.Length)
		{
			return;
		}
		// The package window's tabs also move the selection, so every other slot is cleared.
		for (int i = 0; i < itemEntrys.Length; i++)
		{
			itemEntrys[i].SetUnselected();
		}
		ItemPackage.IsSelected = index;
		UIPlayingItemButtonEvent.currentIndex = index;
		itemEntrys[index].SetSelected();
		ItemPackageEntry entry = MonoInstance<World>.instance.itemPackage.GetItemPackageEntry(index);
		if (entry == null || entry.id < 0 || entry.count <= 0)
		{
			entry = ItemPackageEntry.emptyPackageEntry;
		}
		MonoInstance<World>.instance.handHolder.SetHoldItem(entry, false);
		if (!isPressed)
		{
			MonoInstance<World>.instance.CancelDropItem();
		}
	}

	/// <summary>
	/// The quick bar slot a picked-up item goes to: the slot that already shows it, else the first
	/// empty one, else SHORT_BAR_COUNT (no slot; SwitchItem then does nothing).
	/// </summary>
	public int IsEmptyPack(int itemID)
	{
		ItemPackage package = MonoInstance<World>.instance.itemPackage;
		int empty = ItemPackage.SHORT_BAR_COUNT;
		for (int i = ItemPackage.SHORT_BAR_COUNT - 1; i >= 0; i--)
		{
			ItemPackageEntry entry = package.GetItemPackageEntry(i);
			if (entry != null && entry.id == itemID)
			{
				return i;
			}
			if (entry == null || entry.id < 0 || entry.count <= 0)
			{
				empty = i;
			}
		}
		return empty;
	}

	/// <summary>
	/// The quick bar slot showing itemID, or null.
	/// </summary>
	public NewUIItemPackageEntry GetItemEntry(int itemID)
	{
		ItemPackage package = MonoInstance<World>.instance.itemPackage;
		for (int i = 0; i < itemEntrys.Length; i++)
		{
			ItemPackageEntry entry = package.GetItemPackageEntry(i);
			if (entry != null && entry.id == itemID && entry.count > 0)
			{
				return itemEntrys[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Fills the package with what the current tutorial's steps use (Tutorial_Package: tutorial,
	/// item id, count), each put on the quick bar as a pick-up puts it (food through the food bag),
	/// then shows the quick bar and holds the selected slot's item.
	/// </summary>
	public void InitialItemPackage()
	{
		World world = MonoInstance<World>.instance;
		string[] rows = (Resources.Load("Tutorial_Package") as TextAsset).text.Trim().Split('\n');
		for (int i = 1; i < rows.Length; i++)
		{
			string[] col = rows[i].Trim().Split(',');
			int id = int.Parse(col[1]);
			if (int.Parse(col[0]) != GlobalData.worldID)
			{
				continue;
			}
			if (MonoInstance<UIItemIconFactory>.instance.isFoodPack(id))
			{
				world.foodPackage.AddItem(id, int.Parse(col[2]), -1);
				world.foodPackage.SwitchItem(IsEmptyPack(id), world.foodPackage.AddItemIndex(id));
			}
			else
			{
				world.itemPackage.AddItem(id, int.Parse(col[2]));
				world.itemPackage.SwitchItem(IsEmptyPack(id), world.itemPackage.AddItemIndex(id));
			}
		}
		ShowShortPackage();
		SetSelect(ItemPackage.IsSelected, false);
	}

	public void RefreshMoney()
	{
		txtCoins.text = GlobalData.coins.ToString();
		txtGems.text = GlobalData.gems.ToString();
	}

	public void RefreshShortPackage()
	{
		ItemPackage package = MonoInstance<World>.instance.itemPackage;
		for (int i = 0; i < itemEntrys.Length; i++)
		{
			NewUIItemPackageEntry slot = itemEntrys[i];
			ItemPackageEntry entry = package.GetItemPackageEntry(i);
			if (entry == null || entry.id < 0 || entry.count <= 0 || string.IsNullOrEmpty(MonoInstance<UIItemIconFactory>.instance.spriteNames[entry.id]))
			{
				slot.Hide();
				continue;
			}
			slot.Show();
			slot.imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[entry.id];
			Item item = Item.GetItem(entry.id);
			// Only stacks show their count.
			bool canOverlap = item == null || item.canOverlap;
			NGUITools.SetActive(slot.txtNum.gameObject, canOverlap);
			slot.txtNum.text = entry.count.ToString();
			if (slot.durabilityBar != null)
			{
				if (entry.maxDurability > 0 && entry.maxDurability != entry.durability)
				{
					slot.durabilityBar.Show();
					slot.durabilityBar.SetDurability((float)entry.durability / (float)entry.maxDurability);
				}
				else
				{
					slot.durabilityBar.Hide();
				}
			}
		}
	}

	/// <summary>
	/// Redraws the HUD after a tutorial showed or hid a part of it.
	/// </summary>
	public void RefreshPanel()
	{
		RefreshMoney();
		RefreshShortPackage();
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.RebuildAllDrawCalls();
		}
	}

	/// <summary>
	/// Leaves the HUD for the package window.
	/// </summary>
	public void ShowUIPackage()
	{
		Hide();
		NGUITools.SetActive(MonoInstance<GameSceneController>.instance.uiPackage.gameObject, true);
	}

	public void ShowShortPackage()
	{
		NGUITools.SetActive(shortPackage, true);
		RefreshShortPackage();
	}

	public void HideShortPackage()
	{
		NGUITools.SetActive(shortPackage, false);
	}

	public void ShowDropPercentage(float percentage)
	{
		NGUITools.SetActive(imgDropPercentage.gameObject, true);
		imgDropPercentage.fillAmount = percentage;
	}

	public void HideDropPercentage()
	{
		NGUITools.SetActive(imgDropPercentage.gameObject, false);
	}

	public void SetBossHealth(float ratio)
	{
		SetBossHealthVisibility(true);
		imgBossHealth.fillAmount = ratio;
	}

	public void SetBossHealthVisibility(bool visible)
	{
		NGUITools.SetActive(objBossHealth, visible);
	}

	public void ShowFood()
	{
		NGUITools.SetActive(imgFoodContainer.gameObject, true);
	}

	public void ShowHealth()
	{
		NGUITools.SetActive(imgHealthContainer.gameObject, true);
	}

	/// <summary>
	/// The mount button: dismount while riding, else summon.
	/// </summary>
	public void ShowMountButton()
	{
		NGUITools.SetActive(objBtMount, true);
		bool isRiding = MonoInstance<World>.instance.player.isRiding;
		NGUITools.SetActive(imgDismount.gameObject, isRiding);
		NGUITools.SetActive(imgSummon.gameObject, !isRiding);
	}

	/// <summary>
	/// A hint dot reached the mission button.
	/// </summary>
	public void ShowMissionHint()
	{
		NGUITools.SetActive(objMissionHint, true);
	}
}
