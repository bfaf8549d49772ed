/*
 * Drives the food tab. Its grid uses the six quick-bar widgets as the first cells and spawns the
 * rest in a scroll view, seven per row. The grid is sized by
 * uiPackage.foodPackage.currentCapacity. combin merges the first six World.itemPackage entries
 * with World.foodPackage entries from index 6 into foodEntrys, which RefreshPackage and
 * GetItemPackageEntry read. Selecting a quick-bar cell records it in the shared
 * ItemPackage.IsSelected. Selecting a storage cell fills the attribute bars from the item's
 * specifics and, when a quick-bar slot is selected, swaps the two through foodPackage.SwitchItem.
 */
using UnityEngine;

public class NewUITabFood : NewUITabBase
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
    public ItemPackageEntry[] foodEntrys;
    /// <summary>
    /// Cell last selected in this tab, or -1.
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
    /// Set by the first InstanceItems call so later calls from Show and Start do nothing.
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
    /// Opens the purchase confirmation for expanding World.itemPackage, handing it the price, the
    /// currency and the Expand method.
    /// </summary>
    public void ExpandInventory() {
        var cost = World.instance.itemPackage.GetExpandPrice();
        var moneyType = World.instance.itemPackage.GetExpandMoneyType();
        GameSceneController.instance.uiPurchaseComfirmation.Show(GlobalStringManager.dict["purchase_add_inventory"], cost, moneyType, World.instance.itemPackage.Expand, JumpType.Inventory);
    }
    
    /// <summary>
    /// Only the first call builds the grid. The six quick-bar widgets fill cells 0 to 5, and prefab
    /// instances fill cells 6 onward, each linked to this tab through its select event's uiTabFood.
    /// </summary>
    public override void InstanceItems()
    {
        if (uiPackage.itemPackage != null && hasInstanceItem == false)
        {
            hasInstanceItem = true;
            itemEntrys = new NewUIItemPackageEntry [uiPackage.foodPackage.currentCapacity];
            for(int i = 0;i < 6;i ++)
            {
                itemEntrys[i] = shortPackageItems[i];
            }
            
            for(int i = 6;i < uiPackage.foodPackage.currentCapacity;i ++)
            {
                
                var go = NGUITools.AddChild(itemScrollView.gameObject,prefabItem);
                itemEntrys[i] = go.GetComponent<NewUIItemPackageEntry>();
                itemEntrys[i].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabFood = this;
                
                var index = i - 6;
                SetItemPos(go.transform,index);
                go.name = "item" + index;
            }
            // At 55 entries the add-package button is destroyed. Otherwise it is placed at layout
            // index itemPackage.currentCapacity - 6.
            if (itemEntrys.Length == 55) {
                Destroy(ojAddItemPackage);
            }
            else {
                SetItemPos(ojAddItemPackage.transform,uiPackage.itemPackage.currentCapacity-6);
            }
        }
    }
    
    /// <summary>
    /// Spawns only the cells missing after foodPackage grows and keeps the existing ones. It then
    /// moves the add button, swaps in the larger array and redraws; nothing happens if the array
    /// already covers the capacity.
    /// </summary>
    public void InstanceNewItems() {
        if (itemEntrys.Length < uiPackage.foodPackage.currentCapacity) {
            var newItmeEntrys = new NewUIItemPackageEntry[uiPackage.foodPackage.currentCapacity];
            for (var i = 0; i < itemEntrys.Length; i++) {
                newItmeEntrys[i] = itemEntrys[i];
            }
            for (var i = itemEntrys.Length; i < uiPackage.foodPackage.currentCapacity; i++) {
                var go = NGUITools.AddChild(itemScrollView.gameObject, prefabItem);
                newItmeEntrys[i] = go.GetComponent<NewUIItemPackageEntry>();
                newItmeEntrys[i].imgBt.GetComponent<UIPackageItemSelectEvent>().uiTabFood = this;
                var index = i - 6;
                SetItemPos(go.transform, index);
                go.name = "item" + index;
            }
            if (newItmeEntrys.Length == 55) {
                Destroy(ojAddItemPackage);
            }
            else {
                SetItemPos(ojAddItemPackage.transform,uiPackage.itemPackage.currentCapacity-6);
            }
            itemEntrys = newItmeEntrys;
            RefreshPackage();
            scrollViewPanel.RebuildAllDrawCalls();
        }
    }
    /// <summary>
    /// Builds a fresh array on each call. Cells 0 to 5 mirror World.itemPackage, and later cells
    /// read World.foodPackage at the same index.
    /// </summary>
    private void combin() {
        foodEntrys = new ItemPackageEntry[uiPackage.foodPackage.currentCapacity];
        for (var i = 0; i < uiPackage.foodPackage.currentCapacity; i++) {
            if (i < 6) {
                foodEntrys[i] = World.instance.itemPackage.GetItemPackageEntry(i);
            }
            else {
                foodEntrys[i] = World.instance.foodPackage.GetItemPackageEntry(i);
            }
        }
    }
    /// <summary>
    /// Refreshes foodEntrys, then draws each cell. A cell is hidden for a null entry, a negative id
    /// or an empty icon name. Where a cell has a durability bar, the bar appears only below full
    /// durability, e.g. 45 of 60 fills 0.75.
    /// </summary>
    public void RefreshPackage(){
        combin();
        for(int i = 0;i < uiPackage.foodPackage.currentCapacity;i ++){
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
    /// Seven cells per row. Layout index 16 lands on row 2, column 2, and the cell keeps its own z.
    /// </summary>
    private void SetItemPos(Transform trans,int index){
        var row = index / 7;
        var column = index % 7;
        trans.localPosition = firstItemPos.localPosition + new Vector3(column * itemPosOffset.x, row * itemPosOffset.y, trans.localPosition.z);
    }
    /// <summary>
    /// Null or empty input disables every attribute sprite. Otherwise each specific, up to the
    /// length of itemAttributeArrayBack, gets a title sprite picked by its specificID from
    /// attributeNames and a bar filled to its fillAmount. The title and fore arrays must be at
    /// least that long. With 2 specifics and 4 bars, bars 0 and 1 show and the last loop hides bars
    /// 2 and 3.
    /// </summary>
    public void SetItemSpecific(System.Collections.Generic.List<ItemSpecific> itemSpecific){
        if(itemSpecific == null || itemSpecific.Count == 0){
            foreach(var itemSprite in itemAttributeTitleArray){
                itemSprite.enabled = false;
            }
            foreach(var itemSprite in itemAttributeArrayFore){
                itemSprite.enabled = false;
            }
            foreach(var itemSprite in itemAttributeArrayBack){
                itemSprite.enabled = false;
            }
            return;
        }
        for(int i = 0;i < itemSpecific.Count;i ++){
            if(i < itemAttributeArrayBack.Length){
                itemAttributeTitleArray[i].enabled = true;
                itemAttributeTitleArray[i].spriteName = attributeNames[itemSpecific[i].specificID];
                itemAttributeArrayBack[i].enabled = true;
                itemAttributeArrayFore[i].fillAmount = itemSpecific[i].fillAmount;
                itemAttributeArrayFore[i].enabled = true;
            }
            uiPanel.RebuildAllDrawCalls();
        }
        for(int i = itemSpecific.Count;i < itemAttributeArrayBack.Length;i ++){
            itemAttributeArrayFore[i].enabled = false;
            itemAttributeArrayBack[i].enabled = false;
            itemAttributeTitleArray[i].enabled = false;
        }
    }
    /// <summary>
    /// Entry point from a cell's select event. Plays the button sound and forwards the cell's
    /// index; a widget not in itemEntrys is ignored.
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
    /// Returns null outside 0 to 61. Inside that range the index must also fit within foodEntrys.
    /// </summary>
    public ItemPackageEntry GetItemPackageEntry(int index){
        if(index >= 0&&index < 62){
            return foodEntrys[index];
        }
        return null;
    }
    /// <summary>
    /// A negative index clears the selection, 0 to 5 pick a quick-bar slot, and 6 and up are food
    /// storage cells.
    /// </summary>
    private void SetSelect(int i){
        if(i < 0){
            ClearSelect();
            return;
        }
        if(i >= 0&&i < 6){
            currentSelect = i;
            // If the slot is already the shared selection nothing changes. Otherwise the old
            // highlight moves to this slot and the static value is updated.
            if(ItemPackage.IsSelected == currentSelect){
                return;
            }
            if(ItemPackage.IsSelected >= 0){
                itemEntrys[ItemPackage.IsSelected].SetUnselected();
            }
            itemEntrys[currentSelect].SetSelected();
            ItemPackage.IsSelected = i;
        }else if(i >= 6){
            currentSelect = i;
            var entry = GetItemPackageEntry(i);
            // The attribute panel is cleared when the cell is empty or its id has no item
            // property.
            if(entry == null || entry.id < 0 || Item.itemPropertyList[entry.id] == null){
                SetItemSpecific(null);
            }else{
                SetItemSpecific(Item.itemPropertyList[entry.id].description.specific);
            }
            
            // The swap runs only when foodPackage returns an entry for this cell and a quick-bar
            // slot from 0 to 5 is selected. NewUIPlaying then gets that slot with false, any
            // pending drop is cancelled, and the grid is redrawn.
            if (currentSelect != -1 && uiPackage.foodPackage.GetItemPackageEntry(currentSelect) != null && ItemPackage.IsSelected >= 0 && ItemPackage.IsSelected < 6)
            {
                uiPackage.foodPackage.SwitchItem(ItemPackage.IsSelected, currentSelect);
                NewUIPlaying._instance.SetSelect(ItemPackage.IsSelected,false);
                World.instance.CancelDropItem();
                RefreshPackage();
            }
        }
    }
    /// <summary>
    /// Opening the tab resets the attribute panel and the selection, redraws the grid and rewinds
    /// the scroll view. It then clears all quick-bar highlights before re-highlighting
    /// ItemPackage.IsSelected, which must be a valid cell index.
    /// </summary>
    public override void Show(){
        SetItemSpecific(null);
        base.Show();
        // The tutorial keeps the button mask and locks scrolling; otherwise the mask is switched
        // off.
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
    /// Unhighlights cells 0 to 5 only, leaving storage cells untouched.
    /// </summary>
    void Reflash()
    {
        for (int i = 0;i < 6; i++)
        {
            itemEntrys[i].SetUnselected();
        }
    }
    /// <summary>
    /// Builds the grid and fills foodEntrys so lookups work before the tab is first shown.
    /// </summary>
    void Start(){
        InstanceItems();
        combin();
    }
}
