/// <summary>
/// A crafting step. Enter shows a small centred message and raises the crafting image and its title
/// by 21 depth units. CheckComplete keeps a press finger over the crafting image and reports done
/// once the item package holds at least itemCount of itemID. OnComplete closes the message, lowers
/// both images by the same 21 and hides the finger, so Enter and OnComplete must run as a pair for
/// the depths to return to their starting values.
/// </summary>
public class TutorialCraft : Tutorial
{
    #region 字段
    /// <summary>
    /// 合成物品的ID
    /// </summary>
    private int itemID;
    /// <summary>
    /// 合成物品的数量
    /// </summary>
    private int itemCount;
    /// <summary>
    /// 显示信息的实体
    /// </summary>
    private UITutorialMessageEntry messageEntry;
    #endregion 字段

    #region 方法
    public TutorialCraft(string description, int itemID, int amount)
    {
        this.description = description;
        this.itemID = itemID;
        this.itemCount = amount;
    }

    /// <summary>
    /// 检查是否完成
    /// </summary>
    /// <returns>是否完成</returns>
    public override bool CheckComplete()
    {
        // The finger is placed only while it is inactive. The crafting image's world position is
        // converted into the tutorial panel's local space.
        if (!MonoInstance<TutorialManager>.instance.imgFinger.gameObject.active)
        {
            MonoInstance<TutorialManager>.instance.ShowPressFinger(MonoInstance<TutorialManager>.instance.trTutorialPanel
                .InverseTransformPoint(MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.imgCrafting.transform.position));
        }
        //物品栏里的东西达到指定数量
        return MonoInstance<World>.instance.itemPackage.GetItemCount(itemID) >= itemCount;
    }

    /// <summary>
    /// 进入该教程时调用
    /// </summary>
    public override void Enter()
    {
        //info message
        messageEntry = MonoInstance<GameSceneController>.instance.uiMessage.ShowMessage(description,
            UIMessage.MessageSize.Small, UIMessage.MessagePosition.Center);
        //让UI iPhone界面物品栏的各个部件更突出
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.imgCrafting.depth += 21;//位于背景板之上
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.imgCraftingTitle.depth += 21;
    }

    /// <summary>
    /// 完成该教程时调用
    /// </summary>
    public override void OnComplete()
    {
        messageEntry.ShowOver();
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.imgCrafting.depth -= 21;
        MonoInstance<GameSceneController>.instance.uiPackage.uiTabCrafting.imgCraftingTitle.depth -= 21;

        MonoInstance<TutorialManager>.instance.HidePressFinger();
    }
    #endregion 方法
}
