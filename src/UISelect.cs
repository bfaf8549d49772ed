/*
 * World selection screen that keeps a pool of entry rows in a scroll view, one per saved world
 * plus spares. Rows are paired with WorldInfoManager.worldInfoList by index. Show grows the pool,
 * resets to Normal mode and refreshes the rows; ChangeMode toggles between Normal and Edit and
 * refreshes them. Selecting and deleting map a UISelectWorldEntry back to its list index and then
 * delete or enter that world. Entering a world sets GlobalData and loads the interlude scene.
 */
using UnityEngine;

public class UISelect : NewUIBase
{

    public enum SelectMode
    {
        Normal = 0,
        Edit = 1,
    }

    public UISprite imgEdit;

    public string normalSpriteName;

    public string editSpriteName;

    public UIScrollView worldList;

    public Transform listFirstPos;

    public Transform listSecondPos;

    public float listOffset;

    public GameObject worldEntryPrefab;

    public SelectMode mode;

    private System.Collections.Generic.List<UISelectWorldEntry> uiWorldEntrys = new System.Collections.Generic.List<UISelectWorldEntry>();

    /// <summary>
    /// Static, so it keeps its value across the scene load in EnterWorld; set there from the
    /// world's PlayerPrefs flag, which defaults to 1 when none is stored.
    /// </summary>
    public static int IsFirstEnterWorld = 0;

    public GameObject NewFinger;

    public UIButton btClose;
    public UIButton btShowAd;
    public UIButton btDailyBouns;
    public UIButton achievement;
    public UIButton btEdit;

    public void ChangeMode()
    {
        MonoInstance<ButtonSoundController>.instance.Play();
        if (mode == SelectMode.Normal)
        {
            mode = SelectMode.Edit;
        }
        else if (mode == SelectMode.Edit)
        {
            mode = SelectMode.Normal;
        }
        imgEdit.spriteName = mode == SelectMode.Normal ? normalSpriteName : editSpriteName;

        RefreshWorldList();
    }

    public void CreateNewWorld()
    {
        MonoInstance<ButtonSoundController>.instance.Play();

        // CreateNewWorld may return null; in that case the FIRSTGAME reset below still runs, but
        // no flag is written and no world is entered.
        WorldInfo info = WorldInfoManager.CreateNewWorld();

        if (info != null)
        {
            PlayerPrefs.SetInt("WORLD" + info.id, 1);

        }

        PlayerPrefs.SetInt("FIRSTGAME", 0);
        MonoInstance<MainUIController>.instance.FirstGamePlay = 0;
        if (info != null)
        {
            EnterWorld(info);
        }
    }

    public void DeleteWorld(UISelectWorldEntry entry)
    {
        MonoInstance<ButtonSoundController>.instance.Play();
        // Rows map to worlds by position, so the row's index is the world index passed to
        // DeleteWorld; a row not found in the pool does nothing.
        for (int i = 0; i < uiWorldEntrys.Count; ++i)
        {
            if (uiWorldEntrys[i] == entry)
            {
                WorldInfoManager.DeleteWorld(i);
                RefreshWorldList();
                break;
            }
        }
    }

    private void EnterWorld(WorldInfo worldInfo)
    {
        RiseSdk.Instance.ShowAd("custom");
        HomeKey.handAd = true;

        // Global state is set before LoadLevel so the interlude scene finds the chosen world and
        // mode.
        GlobalData.worldID = worldInfo.id;

        IsFirstEnterWorld = PlayerPrefs.GetInt("WORLD" + worldInfo.id, 1);

        GlobalData.interludeType = GlobalData.InterludeType.ToGame;
        GlobalData.isTutorial = false;

        Application.LoadLevel("interlude");
        Platform.CloseFeatureView();
    }

    public override void Hide()
    {
        base.Hide();
        Platform.CloseFeatureView();
    }

    private void InstanceItems()
    {
        System.Collections.Generic.List<WorldInfo> worldInfoList = WorldInfoManager.worldInfoList;
        if (uiWorldEntrys.Count < worldInfoList.Count)
        {

            int instanceCount = uiWorldEntrys.Count;
            // Rounds the shortfall to an even count with spares: with 0 rows and 3 worlds,
            // (3/2+1)*2 = 4 rows are made; with 4 worlds, 6. The pool never shrinks, and extra
            // rows are hidden by RefreshWorldList.
            int totalCount = ((worldInfoList.Count - uiWorldEntrys.Count) / 2 + 1) * 2;
            for (int i = 0; i < totalCount; ++i)
            {
                GameObject worldEntry = NGUITools.AddChild(worldList.gameObject, worldEntryPrefab);
                // New rows continue after the existing ones: row i of this batch sits listOffset
                // times (i + instanceCount) from listFirstPos.
                worldEntry.transform.localPosition = listFirstPos.localPosition + new Vector3(0, listOffset * (i + instanceCount), 0);
                UISelectWorldEntry entry = worldEntry.GetComponent<UISelectWorldEntry>();
                entry.uiSelect = this;
                uiWorldEntrys.Add(entry);
            }
        }
    }

    private void RefreshWorldList()
    {
        System.Collections.Generic.List<WorldInfo> worldInfoList = WorldInfoManager.worldInfoList;
        for (int i = 0; i < uiWorldEntrys.Count; ++i)
        {
            // Rows past the world count are hidden rather than destroyed so later calls can reuse
            // them.
            if (i < worldInfoList.Count)
            {
                uiWorldEntrys[i].SetInfo(worldInfoList[i], mode);
                uiWorldEntrys[i].Show();
            }
            else
            {
                uiWorldEntrys[i].Hide();
            }
        }
    }

    public void SelectWorld(UISelectWorldEntry entry)
    {
        System.Collections.Generic.List<WorldInfo> worldInfoList = WorldInfoManager.worldInfoList;

        MonoInstance<ButtonSoundController>.instance.Play();
        for (int i = 0; i < uiWorldEntrys.Count; ++i)
        {
            if (uiWorldEntrys[i] == entry)
            {
                // Uses the row's pool index as the world index, which matches because
                // RefreshWorldList pairs them in the same order.
                EnterWorld(worldInfoList[i]);
                break;
            }
        }
    }

    public override void Show()
    {
        // The pool is grown before RefreshWorldList so every world has a row to fill.
        InstanceItems();
        base.Show();

        // The screen always opens in Normal mode, whatever mode it was left in.
        mode = SelectMode.Normal;

        imgEdit.spriteName = mode == SelectMode.Normal ? normalSpriteName : editSpriteName;

        RefreshWorldList();

        worldList.ResetPosition();

        Platform.ShowFeatureView(0);
    }
}
