/*
 * Tutorial list screen that shows platform feature view 0 while open. Picking an entry sets the
 * global world and tutorial flags and loads the "interlude" scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITutorialSelect : NewUIBase
{
    public List<UISelectTutorialEntry> uiTutorialEntrys;    //教程列表
    public UIScrollView tutorialListView;   //滚动条

    //进入教程关卡
    public void EnterTutorial(int index)
    {
        GlobalData.worldID = index;
        GlobalData.interludeType = GlobalData.InterludeType.ToGame;
        GlobalData.isTutorial = true;
        Application.LoadLevel("interlude");

        // Application.LoadLevel switches scenes only at the end of the frame, so this call still
        // runs.
        Platform.CloseFeatureView();
    }

    /// <summary>
    /// Performs the same steps as EnterTutorial(1).
    /// </summary>
    public void EnterTutorialToTwo()
    {
        GlobalData.worldID = 1;

        GlobalData.interludeType = GlobalData.InterludeType.ToGame;
        GlobalData.isTutorial = true;
        Application.LoadLevel("interlude");

        Platform.CloseFeatureView();
    }

    public override void Hide()
    {
        base.Hide();

        Platform.CloseFeatureView();
    }

    /// <summary>
    /// Matches the entry by reference. The sound and level load happen only when a match is found.
    /// </summary>
    public void SelectWorld(UISelectTutorialEntry entry)
    {
        for (int i = 0; i < this.uiTutorialEntrys.Count; i++)
        {
            if (this.uiTutorialEntrys[i] == entry)
            {
                MonoInstance<ButtonSoundController>.instance.Play();
                EnterTutorial(i);
                return;
            }
        }
    }

    public override void Show()
    {
        base.Show();
        tutorialListView.ResetPosition();

        Platform.ShowFeatureView(0);
    }
}
