/*
 * Drives the flower tab. Its grid uses the six quick-bar widgets as the first cells and spawns the
 * rest in a scroll view, seven per row. combin builds FlowerItemEntrys from the first six
 * World.itemPackage entries plus World.flowerPackage entries from index 6, and RefreshPackage
 * draws every cell from that merged array. Selecting a quick-bar cell stores it in the shared
 * ItemPackage.IsSelected. Selecting a storage cell while a quick-bar cell is selected swaps the
 * two through flowerPackage.SwitchItem. InstanceItems builds the grid once, and InstanceNewItems
 * adds cells after the bag grows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Object = UnityEngine.Object;

public class NewUITabFlower : NewUITabBase
{
    public NewUIPackage uiPackage;

    public Transform firstItemPos;//第一格装备图标的局部坐标位置
    public Vector2 itemPosOffset;//每两格装备图标的偏移量

    public GameObject ojAddItemPackage;//增加背包按钮
    public GameObject prefabItem;//物品图标预设
    public UIPanel scrollViewPanel;
    public UIScrollView itemScrollView;//物品图标滚动视图
    public GameObject ojTabItems;//物品栏(减号按钮)
    public const int ITEM_COUNT_X = 10;
    public NewUIItemPackageEntry[] itemEntrys;//各个物品图标，按顺序排列
    public NewUIItemPackageEntry[] shortPackageItems;
    public ItemPackageEntry[] FlowerItemEntrys;
    /// <summary>
    /// Index of the cell last selected in this tab, or -1 when none is.
    /// </summary>
    public int currentSelect = -1;
    
    public UIItemName itemName;
    public UILabel itemDescription;
    public UISprite[] itemAttributeTitleArray;
    public UISprite[] itemAttributeArrayFore;
    public UISprite[] itemAttributeArrayBack;
    public string[] attributeNames;
    
    public GameObject buttonMask;
    
    /// <summary>
    /// Guards InstanceItems so that Start and Show do not spawn the grid twice.
    /// </summary>
    bool hasInstanceItem = false;

    private void ClearSelect() {
        if (currentSelect >= 0) {
            itemEntrys[currentSelect].SetUnselected();
        }
        currentSelect = -1;
        SetItemSpecific(null);
    }

    /// <summary>
    /// Passes the expansion price, its currency and World.itemPackage.Expand to the purchase
    /// confirmation dialog; this method does not expand anything itself.
    /// </summary>
    public void ExpandInventory() {
        var cost = World.instance.itemPackage.GetExpandPrice();
        var moneyType = World.instance.itemPackage.GetExpandMoneyType();
        GameSceneController.instance.uiPurchaseComfirmation.Show(GlobalStringManager.dict["purchase_add_inventory"], cost, moneyType, World.instance.itemPackage.Expand, JumpType.Inventory);
    }

    /// <summary>
    /// Cells 0 to 5 reuse the quick-bar widgets and are not spawned. Cells from 6 on are new prefab
    /// instances, and their layout index starts again at 0.
    /// </summary>
    public override void InstanceItems()
    {
        if (uiPackage.itemPackage != null && hasInstanceItem == false)
        {
            hasInstanceItem = true;
            itemEntrys = new NewUIItemPackageEntry [uiPackage.itemPackage.currentCapacity];
            for(int i = 0;i < 6;i ++)
            {
                itemEntrys[i] = shortPackageItems[i];
            }

            for(int i = 6;i < uiPackage.itemPackage.currentCapacity;i ++)
            {

                var go = NGUITools.AddChild(itemScrollView.gameObject,prefabItem);
                itemEntrys[i] = go.GetComponent<NewUIItemPackageEntry>();
                itemEntrys[i].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabFlower = this;

                var index = i - 6;
                SetItemPos(go.transform,index);
                go.name = "item" + index;
            }
            // At 56 entries the add-package button is destroyed. Otherwise it takes the first cell
            // after the last item, e.g. capacity 20 puts it at layout index 14, which is row 2,
            // column 0.
            if (itemEntrys.Length == 56) {
                Destroy(ojAddItemPackage);
            }
            else {
                SetItemPos(ojAddItemPackage.transform,uiPackage.itemPackage.currentCapacity-6);
            }
        }
    }

    /// <summary>
    /// Called after the bag grows. Existing cells are kept and only the missing ones are spawned.
    /// The add button moves to the new end before the grid is redrawn. Nothing happens if the array
    /// already covers the capacity.
    /// </summary>
    public void InstanceNewItems() {
        if (itemEntrys.Length < uiPackage.itemPackage.currentCapacity) {
            var newItmeEntrys = new NewUIItemPackageEntry[uiPackage.itemPackage.currentCapacity];
            for (var i = 0; i < itemEntrys.Length; i++) {
                newItmeEntrys[i] = itemEntrys[i];
            }
            for (var i = itemEntrys.Length; i < uiPackage.itemPackage.currentCapacity; i++) {
                var go = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
                newItmeEntrys[i] = go.GetComponent<NewUIItemPackageEntry>();
                newItmeEntrys[i].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabFlower = this;
                var index = i - 6;
                SetItemPos(go.transform, index);
                go.name = "item" + index;
            }
            if (newItmeEntrys.Length == 56) {
                Destroy(ojAddItemPackage);
            }
            else {
                SetItemPos(ojAddItemPackage.transform,uiPackage.itemPackage.currentCapacity-6);
            }
            itemEntrys = newItmeEntrys;
            RefreshPackage();
            // The panel is rebuilt so the newly spawned cells are drawn.
            scrollViewPanel.RebuildAllDrawCalls();
        }
    }
    /// <summary>
    /// Rebuilds the merged array on every call, so a change to either package shows on the next
    /// RefreshPackage. Both sources are read at the same index i.
    /// </summary>
    private void combin() {
        FlowerItemEntrys = new ItemPackageEntry[uiPackage.flowerPackage.currentCapacity];
        for (var i = 0; i < uiPackage.flowerPackage.currentCapacity; i++) {
            if (i < 6) {
                FlowerItemEntrys[i] = World.instance.itemPackage.GetItemPackageEntry(i);
            }
            else {
                FlowerItemEntrys[i] = World.instance.flowerPackage.GetItemPackageEntry(i);
            }
        }
    }
    /// <summary>
    /// Reloads the merged data first. A cell is then hidden when its entry is null, has a negative
    /// id or has no icon name. Otherwise the cell gets its count, its icon and, if it has a
    /// durability bar, the bar's fill.
    /// </summary>
    public void RefreshPackage(){
        combin();
        for(int i = 0;i < uiPackage.itemPackage.currentCapacity;i ++){
            ItemPackageEntry entry = GetItemPackageEntry(i);
            if(entry == null || entry.id < 0){
                itemEntrys[i].Hide();
            }
            else if(!string.IsNullOrEmpty(UIItemIconFactory.instance.spriteNames[entry.id])){
                itemEntrys[i].Show();
                itemEntrys[i].txtNum.text = entry.count.ToString();
                itemEntrys[i].imgBt.spriteName = UIItemIconFactory.instance.spriteNames[entry.id];
                if (itemEntrys[i].durabilityBar != null) {
                    if (entry.maxDurability > 0 && entry.maxDurability != entry.durability) {
                        itemEntrys[i].durabilityBar.Show();
                        itemEntrys[i].durabilityBar.SetDurability((float)entry.durability / (float)entry.maxDurability);
                    }
                    else {
                        itemEntrys[i].durabilityBar.Hide();
                    }
                }
            }
            else{
                itemEntrys[i].Hide();
            }
        }
    }
    /// <summary>
    /// Seven cells per row. Layout index 9 gives row 1, column 2, i.e. one itemPosOffset.y and two
    /// itemPosOffset.x from firstItemPos. The cell keeps its own z.
    /// </summary>
    private void SetItemPos(Transform trans,int index){
        var row = index / 7;
        var column = index % 7;
        trans.localPosition = firstItemPos.localPosition + new Vector3(column * itemPosOffset.x, row * itemPosOffset.y, trans.localPosition.z);
    }
    public void SetItemSpecific(List<ItemSpecific> itemSpecific){
    }
    /// <summary>
    /// Called from a cell's select event. Plays the button sound and forwards the cell's index; a
    /// widget not in itemEntrys is ignored.
    /// </summary>
    public void SetSelect(NewUIItemPackageEntry itemEntry){
        AudioManager.instance.PlayButtonSound();
        for(int i = 0;i < itemEntrys.Length;i ++){
            if(itemEntrys[i] == itemEntry){
                SetSelect(i);
                return;
            }
        }
    }
    /// <summary>
    /// Indices outside 0 to 55 return null, which RefreshPackage and SetSelect treat as an empty
    /// cell.
    /// </summary>
    public ItemPackageEntry GetItemPackageEntry(int index){
        if(index >= 0&&index < 56){
            return FlowerItemEntrys[index];
        }
        return null;
    }
    /// <summary>
    /// A negative index clears the selection. Cells 0 to 5 pick a quick-bar slot, and cells from 6
    /// on are storage cells.
    /// </summary>
    private void SetSelect(int i){
        if(i < 0){
            ClearSelect();
            return;
        }
        if(i >= 0&&i < 6){
            currentSelect = i;
            // Re-clicking the quick-bar slot already held in ItemPackage.IsSelected changes
            // nothing.
            if(ItemPackage.IsSelected == currentSelect){
                return;
            }
            if(ItemPackage.IsSelected >= 0){
                itemEntrys[ItemPackage.IsSelected].SetUnselected();
            }
            itemEntrys[currentSelect].SetSelected();
            // The choice goes into the static ItemPackage.IsSelected, which the food tab and Show
            // also read.
            ItemPackage.IsSelected = i;
        }else if(i >= 6){
            currentSelect = i;
            var entry = GetItemPackageEntry(i);
            if(entry == null || entry.id < 0 || Item.itemPropertyList[entry.id] == null){
                SetItemSpecific(null);
            }else{
                SetItemSpecific(Item.itemPropertyList[entry.id].description.specific);
            }

            // With a quick-bar slot selected, clicking a storage cell for which flowerPackage
            // returns a non-null entry swaps the two. For example, IsSelected 2 and cell 10 call
            // SwitchItem(2, 10). NewUIPlaying then gets the slot with false, any pending drop is
            // cancelled, and the grid is redrawn.
            if (currentSelect != -1 && uiPackage.flowerPackage.GetItemPackageEntry(currentSelect) != null && ItemPackage.IsSelected >= 0 && ItemPackage.IsSelected < 6)
            {
                uiPackage.flowerPackage.SwitchItem(ItemPackage.IsSelected, currentSelect);
                NewUIPlaying._instance.SetSelect(ItemPackage.IsSelected,false);
                World.instance.CancelDropItem();
                RefreshPackage();
            }
        }
    }
    /// <summary>
    /// Every open clears any stale selection, redraws the grid and resets the scroll position. It
    /// then clears all quick-bar highlights and highlights only the IsSelected slot, which must be
    /// a valid cell index.
    /// </summary>
    public override void Show(){
        SetItemSpecific(null);
        base.Show();
        // Outside the tutorial the button mask is switched off; during the tutorial the scroll
        // view is disabled instead.
        if (World.instance.isTutorial == false)
        {
            buttonMask.active = false;
        }
        else
        {
            itemScrollView.enabled = false;
        }

        InstanceItems();
        ClearSelect();
        RefreshPackage();
        itemScrollView.ResetPosition();
        Reflash();
        currentSelect = ItemPackage.IsSelected;
        itemEntrys[currentSelect].SetSelected();
    }
    /// <summary>
    /// Clears the highlight on the six quick-bar cells so that only the shared selection ends up
    /// highlighted.
    /// </summary>
    void Reflash()
    {
        for (int i = 0;i < 6; i++)
        {
            itemEntrys[i].SetUnselected();
        }
    }
    /// <summary>
    /// combin runs here so FlowerItemEntrys exists before any click reaches GetItemPackageEntry.
    /// </summary>
    void Start(){
        InstanceItems();
        currentSelect = ItemPackage.IsSelected;
        itemEntrys[currentSelect].SetSelected();
        combin();
    }
}
