/*
 * Visuals for one skill slot: the level label, a background sprite for selection, and the tint of
 * every UIButton on the object for whether the skill can be chosen. Selection, shown by the back
 * sprite, and selectability, shown by the button colours, are set independently.
 */
using UnityEngine;

public class UISkillEntry : MonoBehaviour
{
    public UISkillButtonEvent buttonEvent;
    public UILabel skillLevel;
    public UISprite imgBack;
    public string normalSpriteName;
    public string selectSpriteName;
    private UIButton[] skillButtons;

    /// <summary>
    /// Caches the buttons once. This must run before SetSelectable or SetUnselectable, which loop
    /// over the cached array.
    /// </summary>
    public void Awake()
    {
        skillButtons = GetComponents<UIButton>();
    }

    public void SetLevel(int level)
    {
        skillLevel.text = level.ToString();
    }

    /// <summary>
    /// 技能为可选状态
    /// </summary>
    public void SetSelectable()
    {
        foreach (UIButton uiButton in skillButtons)
        {
            uiButton.defaultColor = Color.white;
            uiButton.hover = Color.white;
            uiButton.pressed = Color.grey;
            // UpdateColor(true, true) applies the new colours immediately instead of waiting for
            // the button's next state change.
            uiButton.UpdateColor(true, true);
        }
    }

    public void SetSelected()
    {
        imgBack.spriteName = selectSpriteName;
    }

    /// <summary>
    /// 技能为不能选择的状态
    /// </summary>
    public void SetUnselectable()
    {
        foreach (UIButton uiButton in skillButtons)
        {
            uiButton.defaultColor = Color.gray;
            uiButton.hover =  Color.gray;
            // The pressed shade is darker than the grey idle tint, so a press still shows on a
            // skill that cannot be chosen.
            uiButton.pressed =new Color(0.25f,0.25f,0.25f,1);
            uiButton.UpdateColor(true, true);
        }
    }

    public void SetUnselected()
    {
        imgBack.spriteName = normalSpriteName;
    }
}
