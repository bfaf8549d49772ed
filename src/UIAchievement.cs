/*
 * Builds and shows an NGUI scroll list with one entry per achievement in
 * GlobalData.achievementManager. Show creates the entries once, fills each from its achievement
 * and replays the scale tween; an entry calls Achieve with itself, and its index picks the
 * achievement. Entry i must match achievementArray[i], so the manager's array length must not
 * change after the first Show.
 */
using UnityEngine;

public class UIAchievement : NewUIBase
{
    public UIScrollView scrollView;
    public Transform listFirstPos;
    public Transform listSecondPos;
    public float listOffset;
    public GameObject achievementEntryPrefab;

    public TweenScale scaleTweener;

    /// <summary>
    /// Index i here and index i of achievementArray refer to the same achievement.
    /// </summary>
    UIAchievementEntry[] uiAchievementEntrys;

    bool hasInited;

    public UIAchievement()
    {
    }
    
    /// <summary>
    /// Finds the entry by reference; if its achievement reports complete, plays the button sound,
    /// runs OnComplete, reports the index and level to the platform and redraws the entry. An entry
    /// not in the array does nothing.
    /// </summary>
    public void Achieve(UIAchievementEntry entry)
    {
        if (GlobalData.achievementManager != null)
        {
            for (int i = 0; i < uiAchievementEntrys.Length; i++)
            {
                if (uiAchievementEntrys[i] == entry)
                {
                    Achievement achievement = GlobalData.achievementManager.achievementArray[i];
                    if (achievement.CheckComplete())
                    {
                        MonoInstance<ButtonSoundController>.instance.Play();
                        achievement.OnComplete();
                        Platform.FlurryAchievement(i, achievement.Level);
                        uiAchievementEntrys[i].SetAchievement(achievement);
                    }

                    break;
                }
            }
        }
    }

    void InstanceItems()
    {
        // hasInited makes creation happen once; with no manager, nothing is built and the next
        // Show tries again.
        if (!hasInited && GlobalData.achievementManager != null)
        {
            AchievementManager achievementManager = GlobalData.achievementManager;
            uiAchievementEntrys = new UIAchievementEntry[achievementManager.achievementArray.Length];
            for (int i = 0; i < uiAchievementEntrys.Length; i++)
            {
                GameObject node = NGUITools.AddChild(scrollView.gameObject, achievementEntryPrefab);
                // Entry i sits listOffset × i along y from listFirstPos, e.g. listOffset -120
                // places the entry with i = 2 240 below the first.
                node.transform.localPosition = listFirstPos.localPosition + new Vector3(0f, listOffset * i, 0f);
                UIAchievementEntry entry = node.GetComponent<UIAchievementEntry>();
                entry.uiAchievement = this;
                uiAchievementEntrys[i] = entry;
            }
            hasInited = true;
        }
    }

    void RefreshAchievement()
    {
        if (GlobalData.achievementManager != null)
        {
            for (int i = 0; i < uiAchievementEntrys.Length; i++)
            {
                uiAchievementEntrys[i].SetAchievement(GlobalData.achievementManager.achievementArray[i]);
            }
        }
    }

    public override void Show()
    {
        // Entries exist before base.Show and are filled after it, and the scroll view is reset
        // after the refresh, so it starts at the beginning of the current content.
        InstanceItems();
        base.Show();
        RefreshAchievement();
		scrollView.ResetPosition();
        scaleTweener.ResetToBeginning();
        scaleTweener.PlayForward();
    }
}
