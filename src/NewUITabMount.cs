/*
 * Drives the mount tab. It pages through the tamable mounts held by the world's tamed-entity
 * manager. A locked mount shows its unlock price and tame item; an unlocked one shows its
 * summoning favorability and the feed loaded into it. The player can unlock a mount, choose the
 * summoned mount and load feed. Show binds the manager and food package from the World singleton,
 * builds the feed entries once, and then goes through SetSelect to RefreshPage. Feeding moves
 * items between the food package and the page's FeedController: SetFeed takes units out,
 * RevertFeed puts them back one at a time. selectedPage is the index shared by entitiesCanBeTamed,
 * tamedEntityModels and pageFlag.
 */
using Cyrivan.Operate;
using System;
using Cyrivan;
using UnityEngine;

public class NewUITabMount : NewUITabBase
{
    /// <summary>
    /// Show reassigns this from the World singleton on every open; the page, feed and purchase
    /// methods all read through it.
    /// </summary>
    public TamedEntityManager tamedEntityManager;    
    /// <summary>
    /// The food stock that feeding draws from and returns to; Show reassigns it from
    /// World.foodPackage.
    /// </summary>
    public FoodPackage itemPackage;

    public GameObject lockedGroup;
    public GameObject unlockedGroup;
    public UISprite selectedMountFlag;
    public UISprite uiSummoningFavorability;
    public UISprite uiSummoningLackFavorability;
    /// <summary>
    /// Index of the displayed mount. Show sets it to -2 before calling SetSelect, so that call
    /// never sees an equal index and always redraws the page.
    /// </summary>
    public int selectedPage;
    public UIMountPageButtonEvent[] pageFlag;
    public TamedEntityModel[] tamedEntityModels;

    public string feedSpriteName;
    public UISprite imgFeedItem;
    public UILabel txtFeedCount;
    public UISprite imgTameItem;
    public UISprite unlockMoneyType;
    public UILabel unlockPrice;
    public string coinSpriteName;
    public string gemSpriteName;

    public UIPanel feedPanel;
    public UIScrollView feedItemList;
    public Transform feedListFirstPos;
    public float feedListOffset;
    public GameObject prefabFeedEntry;

    public GameObject ojDialogFeedList;

    public UIButton pagePrev;
    public UIButton pageNext;

    /// <summary>
    /// Five entries built by InstanceItems; entry i stands for feedItemList[i] of the current
    /// page's FeedController.
    /// </summary>
    private NewUIItemPackageEntry[] uiFeedEntrys;
    /// <summary>
    /// Set on the first InstanceItems call so the feed entries are created only once.
    /// </summary>
    private bool hasInstanceItem;
    /// <summary>
    /// True while the feed list dialog is open. The feed button opens the dialog when this is false
    /// and returns feed when it is true; entry clicks are ignored while it is false.
    /// </summary>
    private bool isShowingDialogFeed;
    /// <summary>
    /// Filled lazily by GetErrorMessage and then reused.
    /// </summary>
    private string errorMessage;

    /// <summary>
    /// Read only together with World.isTutorial: during the tutorial, true blocks the feed button.
    /// </summary>
    public bool forbidFeed = false;

    public UISprite imgSummonBack;
    public UISprite imgFavorBack0;
    public UISprite imgFavorBack1;
    public UISprite imgFavorBack2;

    public NewUITabMount() { }

    /// <summary>
    /// Unlocks the displayed mount, either at once when an experience threshold is met or through a
    /// purchase confirmation. Pages that are out of range, empty or already unlocked only play the
    /// sound.
    /// </summary>
    public void BuySelectedMount()
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        TamedEntity[] arrayMounts = tamedEntityManager.entitiesCanBeTamed;
        if (selectedPage >= 0 &&
            selectedPage < arrayMounts.Length &&
            arrayMounts[selectedPage] != null && 
            !arrayMounts[selectedPage].isUnlocked)
        {            
            // Experience is parsed from the player status label's text; int.Parse throws
            // FormatException if that text is not a whole number.
            int exp = int.Parse(NewUIPlayerStatus._instance.expValue.text);

            // Each page from 1 to 7 has its own threshold, rising from 5 to 60. Example: page 3
            // with an experience of 25 passes 25 >= 20 and unlocks with no dialog. Page 0 never
            // matches here and always goes to the dialog.
            if (((selectedPage == 1 && exp >= 5) || 
                (selectedPage == 2 && exp >= 10)|| 
                (selectedPage == 3 && exp >= 20)|| 
                (selectedPage == 4 && exp >= 30)|| 
                (selectedPage == 5 && exp >= 40)|| 
                (selectedPage == 6 && exp >= 50)|| 
                (selectedPage == 7 && exp >= 60)))
            {
                this.PurchaseCallBack();
                return;
            }

            // Shows the mount's price and money type and hands the dialog PurchaseCallBack, which
            // repeats the lock checks before unlocking.
            MonoInstance<GameSceneController>.instance.uiPurchaseComfirmation.Show(
                GlobalStringManager.dict["purchase_mount"],
                arrayMounts[selectedPage].price,
                arrayMounts[selectedPage].moneyType, 
                new PurchaseCallBack(this.PurchaseCallBack),
                JumpType.Mount);
        }
    }
    /// <summary>
    /// Builds the level-limit message once from the localized format with argument 0, caches it,
    /// and returns the cached string on later calls.
    /// </summary>
    public override string GetErrorMessage()
    {
        if (string.IsNullOrEmpty(errorMessage))
        {
            errorMessage = string.Format(GlobalStringManager.dict["error_level_limit"], 0); 
        }
        return errorMessage;
    }

    /// <summary>
    /// Feed entries are matched to feedItemList by position, so entry i shows item feedItemList[i];
    /// returns null when the item is not in the list or sits past the last entry.
    /// </summary>
    public NewUIItemPackageEntry GetFeedEntry(int feedID)
    {
        FeedController feedController = tamedEntityManager.GetFeedController(selectedPage);
        for (int i = 0; i < feedController.feedItemList.Count && i < uiFeedEntrys.Length; i++)
        {
            if (feedController.feedItemList[i] == feedID)
            {
                return uiFeedEntrys[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Handles a click on a feed entry. It finds the clicked entry by reference among uiFeedEntrys
    /// and loads the item at that same position in feedItemList.
    /// </summary>
    public void HandleAddFeedEvent(NewUIItemPackageEntry itemEntry)
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();

        FeedController feedController = tamedEntityManager.GetFeedController(selectedPage);
        // A page with no feed controller has nothing to feed, so the dialog is closed.
        if (feedController == null)
        {
            HideDialogFeed();
            return;
        }

        if (!isShowingDialogFeed)
        {
            return;
        }
        for (int i = 0; i < uiFeedEntrys.Length; i++)
        {
            if (uiFeedEntrys[i] == itemEntry)
            {
                // The index is checked because there are always five entries while the feed list
                // can be shorter.
                if (i < feedController.feedItemList.Count)
                {
                    this.SetFeed(feedController, feedController.feedItemList[i]);
                }                
                return;
            }
        }
    }
    /// <summary>
    /// The button works outside the tutorial, and inside it only while forbidFeed is false. With
    /// the dialog closed, a press opens it; with it open, each press returns one loaded unit
    /// through RevertFeed and leaves the dialog open.
    /// </summary>
    public void HandleFeedButtonEvent()
    {        
        if (!MonoInstance<World>.instance.isTutorial || !forbidFeed)
        {
            MonoInstance<AudioManager>.instance.PlayButtonSound();
            if (!isShowingDialogFeed)
            {
                this.ShowDialogFeed();
            }
            else
            {
                this.RevertFeed();
            }
        }
    }
    /// <summary>
    /// Besides the base hide, this hides every mount model so none stays visible after the tab
    /// closes.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        for (int i = 0; i < this.tamedEntityModels.Length; i++)
		{
			if (this.tamedEntityModels[i] != null)
			{
                this.tamedEntityModels[i].Hide();
			}
		}
    }
    /// <summary>
    /// Closes the feed list and clears the flag that HandleAddFeedEvent and HandleFeedButtonEvent
    /// check.
    /// </summary>
    public void HideDialogFeed()
    {
        NGUITools.SetActive(ojDialogFeedList, false);
        isShowingDialogFeed = false;
    }
    /// <summary>
    /// Builds the five feed entries once, in a row starting at feedListFirstPos: entry 2 sits at
    /// feedListFirstPos plus 2 * feedListOffset on x. Each button gets a UIMountFeedSelectEvent
    /// pointing back to this tab, and each entry starts inactive until RefreshFeedList turns it on.
    /// </summary>
    public override void InstanceItems()
    {
        if (!hasInstanceItem)
        {            
            hasInstanceItem = true;
            uiFeedEntrys = new NewUIItemPackageEntry[5];
            for (int i = 0; i < uiFeedEntrys.Length; i++)
            {
                GameObject newEntry = NGUITools.AddChild(feedItemList.gameObject, prefabFeedEntry);
                newEntry.transform.localPosition = feedListFirstPos.localPosition + new Vector3(feedListOffset * i, 0f, 0f);
                NewUIItemPackageEntry entryScript = newEntry.GetComponent<NewUIItemPackageEntry>();
                entryScript.imgBt.gameObject.AddComponent<UIMountFeedSelectEvent>().uiMount = this;
                uiFeedEntrys[i] = entryScript;                
                newEntry.SetActiveRecursively(false);
            }
        }
    }
    /// <summary>
    /// The tab counts as level-limited while the player's skill manager does not allow mounts.
    /// </summary>
    public override bool IsLevelLimited()
    {
        return !MonoInstance<World>.instance.player.skillManager.CanUseMount();
    }
    /// <summary>
    /// Repeats the range, null and lock checks because the purchase dialog calls this later, when
    /// the state may have changed. After unlocking it refreshes the page buttons and then the page,
    /// so the unlocked view and its flag appear.
    /// </summary>
    public void PurchaseCallBack()
    {
        TamedEntity[] arrayMounts = tamedEntityManager.entitiesCanBeTamed;
        if (selectedPage >= 0 &&
            selectedPage < arrayMounts.Length &&
            arrayMounts[selectedPage] != null &&
            !arrayMounts[selectedPage].isUnlocked)
        {
            tamedEntityManager.UnlockTamedEntity(selectedPage);
            this.RefreshPageFlag();
            this.RefreshPage();
        }
    }    
    /// <summary>
    /// Redraws the favorability gauge and the feed slot of the selected page; it does nothing while
    /// the tab's GameObject is inactive.
    /// </summary>
    public void RefreshFeed()
    {
        if (this.gameObject.active)
        {
            // Only one of the two bars is enabled. At or above the success threshold the normal
            // bar shows the ratio; below it, the lack bar shows it.
            if (tamedEntityManager.entitiesCanBeTamed[selectedPage].summoningFavorability >= tamedEntityManager.entitiesCanBeTamed[selectedPage].summoningSucceedFavorability)
            {
                uiSummoningFavorability.fillAmount = tamedEntityManager.GetSummoningFavorabilityRatio(selectedPage);
                uiSummoningFavorability.enabled = true;
                uiSummoningLackFavorability.enabled = false;
            }
            else
            {
                uiSummoningLackFavorability.fillAmount = tamedEntityManager.GetSummoningFavorabilityRatio(selectedPage);
                uiSummoningFavorability.enabled = false;
                uiSummoningLackFavorability.enabled = true;
            }

            FeedController feedController = tamedEntityManager.GetFeedController(selectedPage);
            // No controller, or a currentFeedItem below zero, means nothing is loaded: the default
            // feed sprite shows fully filled and the count label is hidden.
            if (feedController == null || feedController.currentFeedItem < 0)
            {
                imgFeedItem.spriteName = feedSpriteName;
                imgFeedItem.fillAmount = 1f;
                txtFeedCount.enabled = false;
            }
            else
            {
                txtFeedCount.enabled = true;
                // The fill counts down as feedPercentage grows: at 30 the fill is 1 - 30 / 100 =
                // 0.7.
                imgFeedItem.fillAmount = 1f - (float)feedController.feedPercentage / 100f;
                imgFeedItem.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[feedController.currentFeedItem];
                this.txtFeedCount.text = feedController.currentFeedCount.ToString();
            }
        }
    }
    /// <summary>
    /// Activates one entry per item in feedItemList, up to the five entries. Each active entry gets
    /// the item's icon and the count held in the food package. A list of 3 leaves entries 3 and 4
    /// inactive; a list longer than five shows only its first five items.
    /// </summary>
    private void RefreshFeedList()
    {
        FeedController feedController = tamedEntityManager.GetFeedController(selectedPage);
        if (feedController == null)
        {
            HideDialogFeed();
            return;
        }
        for (int i = 0; i < uiFeedEntrys.Length; i++)
        {
            if (i < feedController.feedItemList.Count)
            {
                uiFeedEntrys[i].gameObject.SetActiveRecursively(true);
                uiFeedEntrys[i].imgBt.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[feedController.feedItemList[i]];
                uiFeedEntrys[i].txtNum.text = this.itemPackage.GetItemCount(feedController.feedItemList[i]).ToString();
            }
            else
            {
                uiFeedEntrys[i].gameObject.SetActiveRecursively(false);
            }
        }
    }
    private void RefreshPage()
    {
        TamedEntity[] arrayMounts = tamedEntityManager.entitiesCanBeTamed;
        // An out-of-range index is overwritten with 0, so the page, the models and selectedPage
        // all fall back to the first mount.
        if (this.selectedPage < 0 || this.selectedPage >= arrayMounts.Length)
        {
            this.selectedPage = 0;
        }        
        // Landing on an unlocked page closes any open feed dialog and then redraws the feed gauges
        // for this page.
        if (arrayMounts[selectedPage] != null && arrayMounts[selectedPage].isUnlocked)
        {
            NGUITools.SetActive(lockedGroup, false);
            NGUITools.SetActive(unlockedGroup, true);
            this.RefreshSelectedMountFlag();
            HideDialogFeed();
            RefreshFeed();	
        }
        else
        {
            NGUITools.SetActive(lockedGroup, true);
            NGUITools.SetActive(unlockedGroup, false);
            // An empty mount slot shows no tame item and a fixed gem price of 999.
            if (arrayMounts[selectedPage] == null)
            {
                imgTameItem.spriteName = string.Empty;
                SetPrice(MoneyType.Gem, 999);
            }
            else
            {
                // The tame-item icon comes from the feedItemID of the entity that EntityFactory
                // returns for this mount's id.
                imgTameItem.spriteName = MonoInstance<UIItemIconFactory>.instance.spriteNames[(MonoInstance<EntityFactory>.instance.GetEntityByID(arrayMounts[selectedPage].id) as EntityLiving).feedItemID];
                SetPrice(arrayMounts[selectedPage].moneyType, arrayMounts[selectedPage].price);
            }
        }
        // Only the selected page's model is shown: normal when its mount is unlocked, shadowed
        // otherwise. All other models are hidden.
        for (int i = 0; i < this.tamedEntityModels.Length; i++)
		{
			if (tamedEntityModels[i] != null)
			{
				if (i == selectedPage)
				{
                    this.tamedEntityModels[i].Show();
                    if (arrayMounts[selectedPage] != null && arrayMounts[selectedPage].isUnlocked)
                    {
                        this.tamedEntityModels[i].SetNormal();
                    }
                    else
                    {
                        this.tamedEntityModels[i].SetShadowed();
                    }
				}
				else
				{
                    this.tamedEntityModels[i].Hide();
				}
			}
		}
    }
    /// <summary>
    /// Each page button shows whether its mount is unlocked and whether it is the summon choice.
    /// </summary>
    private void RefreshPageFlag()
    {
        TamedEntity[] arrayMounts = tamedEntityManager.entitiesCanBeTamed;
        for (int i = 0; i < pageFlag.Length; i++)
        {
            // Page buttons past the end of entitiesCanBeTamed, or with no mount, show as locked.
            if (i < arrayMounts.Length && arrayMounts[i] != null && arrayMounts[i].isUnlocked)
            {
                pageFlag[i].SetUnlock();
            }
            else
            {
                pageFlag[i].SetLock();
            }
            // The checked mark follows the manager's summon choice, not the page on display.
            if (i == tamedEntityManager.selectedEntity)
            {
                pageFlag[i].SetChecked();
            }
            else
            {
                pageFlag[i].SetUnchecked();
            }
        }
    }
    /// <summary>
    /// Shows the summon marker only while the displayed page is the manager's selected summon.
    /// </summary>
    private void RefreshSelectedMountFlag()
    {
        if (selectedPage == tamedEntityManager.selectedEntity)
        {
            selectedMountFlag.enabled = true;
        }
        else
        {
            selectedMountFlag.enabled = false;
        }
    }
    /// <summary>
    /// Returns one unit of the loaded feed to the food package. The count drops only when AddItem
    /// returns at least 1, so a rejected add leaves the feed as it was. When the count reaches 0
    /// the item is reset to -1, and RefreshFeed then shows the empty sprite.
    /// </summary>
    private void RevertFeed()
    {
        FeedController feedController = tamedEntityManager.GetFeedController(selectedPage);
        if (feedController == null)
        {
            HideDialogFeed();
            return;
        }
        if (feedController.currentFeedItem >= 0 && feedController.currentFeedCount >= 1)
        {
            int addCount = this.itemPackage.AddItem(feedController.currentFeedItem, 1, -1);
            if (addCount >= 1)
            {
                feedController.currentFeedCount--;
                RefreshFeedList();
                if (feedController.currentFeedCount == 0)
                {
                    feedController.currentFeedItem = -1;
                }
                RefreshFeed();
            }
        }
    }
    /// <summary>
    /// Makes the displayed page the summon choice. Only the summon marker is redrawn here; the page
    /// buttons' checked marks are updated by RefreshPageFlag.
    /// </summary>
    public void SelectSummoningMount()
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();

        tamedEntityManager.SetSelect(selectedPage);
        RefreshSelectedMountFlag();
    }
    /// <summary>
    /// Loads one unit of itemID, but only if the package holds some. The same item as the loaded
    /// one raises the count; an empty slot starts a count of 1. A different loaded item is first
    /// returned in full. If AddItem returns the whole count, the new item replaces it at 1. If it
    /// returns only part, the old stack shrinks and the new item is not loaded. Example: 4 of item
    /// A loaded and AddItem returns 3, so A stays loaded with 1. If it returns 0, nothing changes
    /// and nothing is redrawn.
    /// </summary>
    private void SetFeed(FeedController feedController, int itemID)
    {
        if (itemPackage.GetItemCount(itemID) > 0)
        {
            if (itemID == feedController.currentFeedItem)
            {
                itemPackage.RemoveItem(itemID, 1);
                feedController.currentFeedCount++;
            }
            else
            {
                if (feedController.currentFeedItem < 0)
                {
                    itemPackage.RemoveItem(itemID, 1);
                    feedController.currentFeedItem = itemID;
                    feedController.currentFeedCount = 1;
                }
                else
                {
                    int returnedCount = itemPackage.AddItem(feedController.currentFeedItem, feedController.currentFeedCount, -1);
                    if (returnedCount == feedController.currentFeedCount)
                    {
                        itemPackage.RemoveItem(itemID, 1);
                        feedController.currentFeedItem = itemID;
                        feedController.currentFeedCount = 1;
                    }
                    else if (returnedCount > 0)
                    {
                        feedController.currentFeedCount -= returnedCount;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // During the tutorial, a successful feed is reported to the tutorial manager.
            if (MonoInstance<World>.instance.isTutorial)
            {
                MonoInstance<TutorialManager>.instance.IsFeedOK = true;
            }

            RefreshFeedList();
            RefreshFeed();
        }
    }
    /// <summary>
    /// Every money type other than Coin gets the gem sprite.
    /// </summary>
    private void SetPrice(MoneyType type, int price)
    {
        unlockMoneyType.spriteName = type == MoneyType.Coin ? coinSpriteName : gemSpriteName;
        unlockPrice.text = price.ToString();
    }	
    /// <summary>
    /// Reselecting the current index does nothing, not even the sound. Prev is disabled on page 0
    /// and Next on the last page button. The index itself is not clamped here; RefreshPage resets
    /// out-of-range values to 0.
    /// </summary>
    public void SetSelect(int index)
    {
        if (index != this.selectedPage)
        {
            MonoInstance<AudioManager>.instance.PlayButtonSound();
            this.selectedPage = index;

            if (selectedPage == 0)
            {
                pagePrev.isEnabled = false;                
            }
            else
            {
                pagePrev.isEnabled = true;    
            }
            if (selectedPage == pageFlag.Length - 1)
            {                
                pageNext.isEnabled = false;
            }
            else
            {
                pageNext.isEnabled = true;
            }
            
            this.RefreshPage();
        }
    }
    public void SetSelectNext()
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        // This plays a sound, and SetSelect plays a second one when the index changes.
        this.SetSelect(selectedPage + 1);
    }
    public void SetSelectPrev()
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        this.SetSelect(selectedPage - 1);
    }
    /// <summary>
    /// The order matters. Entries are built and the manager and package are bound before anything
    /// reads them; the page buttons are refreshed after base.Show; SetSelect comes last and draws
    /// the page.
    /// </summary>
    public override void Show()
    {
        this.InstanceItems();
        tamedEntityManager = MonoInstance<World>.instance.tamedEntityManager;
        itemPackage = MonoInstance<World>.instance.foodPackage;
        selectedPage = -2;
        // The tab opens on the current summon choice when there is one, and on page 0 otherwise.
        int pageIndex = 0;

        if (tamedEntityManager.selectedEntity >= 0)
        {
            pageIndex = tamedEntityManager.selectedEntity;
            this.SelectSummoningMount();
        }

        base.Show();
        this.RefreshPageFlag();
        this.SetSelect(pageIndex);
    }
    /// <summary>
    /// Opens the dialog, fills the list for the current page, and then rebuilds the panel's draw
    /// calls after the entries change.
    /// </summary>
    private void ShowDialogFeed()
    {
        NGUITools.SetActive(ojDialogFeedList, true);
        isShowingDialogFeed = true;
        this.RefreshFeedList();
        feedPanel.RebuildAllDrawCalls();
    }
}
