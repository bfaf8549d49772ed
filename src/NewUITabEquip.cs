/*
 * Drives the equipment tab: a set of equipped-armour slots and a two-column scrolling list of
 * matching armour from the bag. Clicking an equipped slot goes through SelectArmorType. That call
 * either returns to the player-status view (index -1), opens the list filtered to that slot's
 * armour type, or unequips when the already-selected slot is clicked again. Clicking a list row
 * goes through SelectArmorItem, which hands the row's backing entry to armorManager and redraws
 * both views. List filtering and equipping both read selectedArmor, so it must be set before
 * RefreshPackage runs.
 */
using UnityEngine;

public class NewUITabEquip: NewUITabBase {
    public NewUIPackage uiPackage;
    public ArmorManager armorManager;
    public UIScrollView itemListView;

    public GameObject ojPlayerStatus;

    public Transform itemFirstPos;
    public Vector2 offset;
    public GameObject armorItemPrefab;

    public UILabel survivedDays;

    public new Animation modelAnimation;
    public Renderer shadowRenderer;

    /// <summary>
    /// Equipped-slot widgets, indexed by the same slot number that armorManager and selectedArmor
    /// use.
    /// </summary>
    public NewUIItemPackageEntry[] equipedArmor;
    /// <summary>
    /// Pool of list rows. It only grows, and rows past the current match count are hidden rather
    /// than destroyed.
    /// </summary>
    public NewUIItemPackageEntry[] armorPackage;
    /// <summary>
    /// -1 means the player-status view is showing and no equipped slot is selected.
    /// </summary>
    int selectedArmor = -1;
    /// <summary>
    /// Data behind each list row, kept index-aligned with armorPackage so a clicked row maps
    /// straight to the entry to equip. Unused positions hold the empty entry.
    /// </summary>
    ItemPackageEntry[] armorPackageEntry;

    void Awake() {
        armorPackageEntry = new ItemPackageEntry[] {
            ItemPackageEntry.emptyPackageEntry,
            ItemPackageEntry.emptyPackageEntry,
            ItemPackageEntry.emptyPackageEntry,
            ItemPackageEntry.emptyPackageEntry,
            ItemPackageEntry.emptyPackageEntry,
            ItemPackageEntry.emptyPackageEntry,
            ItemPackageEntry.emptyPackageEntry,
            ItemPackageEntry.emptyPackageEntry
        };
        selectedArmor = -1;
    }

    /// <summary>
    /// Grows the row pool to at least count rows and never shrinks it, so a smaller count changes
    /// nothing. A too-short backing array is replaced rather than copied, and RefreshPackage
    /// refills it right after this call.
    /// </summary>
    void InstanceItems(int count) {
        if (armorPackageEntry.Length < count) {
            armorPackageEntry = new ItemPackageEntry[count];
        }
        
        if (armorPackage.Length < count) {
            var newArmorPackage = new NewUIItemPackageEntry[count];
            for (var i = 0; i < armorPackage.Length; i++) {
                newArmorPackage[i] = armorPackage[i];
            }
            
            for (var i = armorPackage.Length; i < count; i++) {
                var go = NGUITools.AddChild(itemListView.gameObject, armorItemPrefab);
                // Rows fill two columns. For i = 5 the column is 5 % 2 = 1 and the row is 5 / 2 =
                // 2, so the row sits at itemFirstPos plus (offset.x, 2 * offset.y).
                go.transform.localPosition = itemFirstPos.localPosition + new Vector3(offset.x * (i % 2), offset.y * (i / 2), 0);
                var itemEntry = go.GetComponent<NewUIItemPackageEntry>();
                newArmorPackage[i] = itemEntry;
                // Points the new row's select event back at this tab so a click can reach it.
                itemEntry.imgBack.GetComponent<UIEquipArmorSelectEvent>().uiTabEquip = this;
            }
            armorPackage = newArmorPackage;
        }
    }

    /// <summary>
    /// Redraws each equipped slot from armorManager. An id of -1 hides the slot; otherwise the icon
    /// comes from the entry id. The durability bar appears only for a damaged item whose maximum is
    /// above zero, e.g. 30 of 120 gives a fill of 0.25.
    /// </summary>
    void RefreshEquiped() {
        for (var i = 0; i < equipedArmor.Length; i++) {
            if (armorManager.GetItemId(i) == -1) {
                equipedArmor[i].Hide();
            }
            else {
                var entry = armorManager.GetPackageEntry(i);
                if (entry != null && entry.id >= 0) {
                    equipedArmor[i].imgBt.spriteName = UIItemIconFactory.instance.spriteNames[entry.id];
                }
                if (entry != null && entry.maxDurability > 0 && entry.maxDurability != entry.durability) {
                    equipedArmor[i].durabilityBar.Show();
                    equipedArmor[i].durabilityBar.SetDurability((float)entry.durability / (float)entry.maxDurability);
                }
                else {
                    equipedArmor[i].durabilityBar.Hide();
                }
            }
        }
    }

    void RefreshPackage() {
        var listSize = 0;
        // First pass counts matching armour so the row pool can be sized before it is filled. The
        // quick bar only shows entries of the storage slots, so the scan starts after it.
        for (var i = ItemPackage.SHORT_BAR_COUNT; i < uiPackage.itemPackage.currentCapacity; i++) {
            var entry = uiPackage.itemPackage.GetItemPackageEntry(i);
            if (entry != null) {
                var itemProperty = Item.GetItemProperty(entry.id);
        
                // Armour tool types run in slot order from Cloth, so the selected slot index picks
                // the matching tool type; a slot emptied by equipping keeps its id at count 0.
                if (itemProperty != null&&itemProperty.itemType == ItemType.Armor && (itemProperty as ItemToolProperty).toolType == ToolType.Cloth + selectedArmor && entry.count > 0) {
                    listSize++;
                }
            }
        }

        // InstanceItems only grows the pool, so a shorter list keeps its extra rows, which the
        // tail loop below hides.
        if (listSize != armorPackage.Length) {
            InstanceItems(listSize);
        }

        var listIndex = 0;
        for (var i = ItemPackage.SHORT_BAR_COUNT; i < uiPackage.itemPackage.currentCapacity; i++) {
            // Stops once every pooled row holds a match.
            if (listIndex >= armorPackage.Length) {
                break;
            }
            var entry = uiPackage.itemPackage.GetItemPackageEntry(i);
            if (entry != null) {
                var itemProperty = Item.GetItemProperty(entry.id);
        
                if (itemProperty != null&&itemProperty.itemType == ItemType.Armor && (itemProperty as ItemToolProperty).toolType == ToolType.Cloth + selectedArmor && entry.count > 0) {
                    // Both ShowAll and Show are called because the tail loop hides a row with
                    // either Hide or HideAll, depending on its position.
                    armorPackage[listIndex].ShowAll();
                    armorPackage[listIndex].Show();
                    armorPackage[listIndex].imgBt.spriteName = UIItemIconFactory.instance.spriteNames[entry.id];
                    armorPackage[listIndex].txtNum.text = entry.count.ToString();
                    
                    if (entry.maxDurability > 0 && entry.maxDurability != entry.durability) {
                        armorPackage[listIndex].durabilityBar.Show();
                        armorPackage[listIndex].durabilityBar.SetDurability((float)entry.durability / (float)entry.maxDurability);
                    }
                    else {
                        armorPackage[listIndex].durabilityBar.Hide();
                    }
                
                    armorPackageEntry[listIndex] = entry;
                    listIndex++;
                }
            }
            else {
                // An empty bag slot writes a placeholder at the current position without
                // advancing, so the next match or the tail loop overwrites it.
                armorPackageEntry[listIndex] = ItemPackageEntry.emptyPackageEntry;
            }
        }

        // Rows past the last match are hidden and backed by the empty entry. The first eight use
        // Hide and any further rows use HideAll.
        for (var i = listIndex; i < armorPackage.Length;i++) {
            if (i < 8) {
                armorPackage[i].Hide();
            }
            else {
                armorPackage[i].HideAll();
            }
            armorPackageEntry[i] = ItemPackageEntry.emptyPackageEntry;
        }
    }

    /// <summary>
    /// The clicked row's position in the pool picks its backing entry, which is equipped into
    /// selectedArmor. Rows are only visible while the list is open, and the list only opens with
    /// selectedArmor at 0 or above. A placeholder row with id -1 still reaches EquipArmor but skips
    /// the early icon update.
    /// </summary>
    public void SelectArmorItem(NewUIItemPackageEntry itemEntry) {
        AudioManager.instance.PlayButtonSound();
        for (var i = 0; i < armorPackage.Length; i++) {
            if (armorPackage[i] == itemEntry) {
                if (armorPackageEntry[i].id != -1) {
                    equipedArmor[selectedArmor].imgBt.spriteName = UIItemIconFactory.instance.spriteNames[armorPackageEntry[i].id];
                    equipedArmor[selectedArmor].Show();
                }
                armorManager.EquipArmor(selectedArmor, armorPackageEntry[i]);
                RefreshEquiped();
                RefreshPackage();
                return;
            }
        }
                
    }

    /// <summary>
    /// Maps a clicked equipped-slot widget to its index. A widget not found in equipedArmor is
    /// ignored.
    /// </summary>
    public void SelectArmorType(NewUIItemPackageEntry itemEntry) {
        AudioManager.instance.PlayButtonSound();
        for (var i = 0; i < equipedArmor.Length; i++) {
            if (equipedArmor[i] == itemEntry) {
                SelectArmorType(i);
                return;
            }
        }
    }

    /// <summary>
    /// Index -1 switches to player status. Any other index opens the filtered list for that slot.
    /// </summary>
    void SelectArmorType(int index) {
        if (index < 0) {
            NGUITools.SetActive(ojPlayerStatus, true);
            uiPanel.RebuildAllDrawCalls();
            survivedDays.text = World.instance.GetSurvivedDays().ToString();
            NGUITools.SetActive(itemListView.gameObject, false);
            // The old slot is unhighlighted before selectedArmor is overwritten, since its index
            // is lost afterwards.
            if (selectedArmor >= 0) {
                equipedArmor[selectedArmor].SetUnselected();
            }
            selectedArmor = index;

            // The model animation and shadow start only when GlobalData.mapSizeLevel is above
            // zero.
            if (GlobalData.mapSizeLevel > 0) {
                modelAnimation.Play();
                shadowRenderer.enabled = true;
            }
        }
        else {
            NGUITools.SetActive(ojPlayerStatus, false);
            NGUITools.SetActive(itemListView.gameObject, true);
            itemListView.ResetPosition();
            if (selectedArmor != index) {
                equipedArmor[index].SetSelected();
                if (selectedArmor >= 0) {
                    equipedArmor[selectedArmor].SetUnselected();
                }
            }
            else {
                // Clicking the slot that is already selected unequips it by equipping the empty
                // entry, then redraws the equipped slots.
                armorManager.EquipArmor(selectedArmor, ItemPackageEntry.emptyPackageEntry);
                RefreshEquiped();
            }
            // Assigned before RefreshPackage because the list filter reads it to pick the armour
            // tool type.
            selectedArmor = index;
            RefreshPackage();
        }
    }

    /// <summary>
    /// Each time the tab opens it returns to the status view and redraws the equipped slots from
    /// armorManager.
    /// </summary>
    public override void Show() {
        base.Show();
        SelectArmorType(-1);
        RefreshEquiped();
    }

    public void ShowPlayerStatus() {
        SelectArmorType(-1);
    }
}
