/*
 * Skill slot button that passes itself to NewUITabSkill.HandleSkillEvent on click, so the handler
 * can read its magicType, routeIndex and index.
 */
using UnityEngine;

public class UISkillButtonEvent : MonoBehaviour
{
    public enum MagicType
    {
        Combat,         // 战技
        Passive         // 被动技
    }
    
    public NewUITabSkill uiSkill;
    public MagicType magicType;
    public int routeIndex;
    public int index;

    void ButtonClick(GameObject go)
    {
        uiSkill.HandleSkillEvent(this);
    }

    void Start()
    {
        GetComponent<UIEventListener>().onClick = ButtonClick;
    }
}
