/*
 * Forwards clicks on a package slot to UIShopPackage.SetSelect with its itemEntry; uiShopPackage
 * is assigned when InstanceItems creates the slot.
 */
using UnityEngine;

public class UIShopPackageItemSelectEvent : MonoBehaviour
{
    public UIShopPackage uiShopPackage;
    public NewUIItemPackageEntry itemEntry;

    void ButtonClick(GameObject go)
    {
        uiShopPackage.SetSelect(itemEntry);
    }

    void Start()
    {
        GetComponent<UIEventListener>().onClick = ButtonClick;
    }
}
