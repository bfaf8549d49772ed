/*
 * Drives the skill tab: the player's skill points, the combat skills arranged as routes, the
 * passive skills, and a detail panel for the last clicked skill button. Show binds the player's
 * SkillManager, clears the detail text and the selection, and redraws everything through
 * RefreshSkills. A click fills the detail panel and redraws. UpgradeCurrentSelected levels the
 * selected skill through the manager and redraws only when that succeeds. ResetSkillTree asks for
 * a coin purchase and resets in the callback. currentSelectedButton is the state these paths
 * share.
 */
using Cyrivan;
using UnityEngine;

public class NewUITabSkill : NewUITabBase
{
    public SkillManager skillManager;
    public UILabel skillPoints;
    public UILabel skillName;
    public UILabel skillDescription;
    public UILabel skillExtra;
    public UISkillEntry[] combatSkillEntrys;
    public UISkillEntry[] passiveSkillEntrys;
    private string errorMessage;

    /// <summary>
    /// Null after Show. It is compared by reference with each entry's buttonEvent to decide which
    /// entry shows as selected.
    /// </summary>
    private UISkillButtonEvent currentSelectedButton;

    public NewUITabSkill() { }

    /// <summary>
    /// Builds the level-limit message once, using SkillManager.SKILL_LEVEL_LIMIT, and reuses the
    /// cached string afterwards.
    /// </summary>
    public override string GetErrorMessage()
    {
        if (string.IsNullOrEmpty(errorMessage))
        {
            errorMessage = string.Format(GlobalStringManager.dict["error_level_limit"], SkillManager.SKILL_LEVEL_LIMIT);
        }
        return errorMessage;
    }
    /// <summary>
    /// A second click on the same button only plays the sound. Otherwise, Warrior buttons read
    /// combat route routeIndex at position index, and other buttons read passiveSkills[index].
    /// </summary>
    public void HandleSkillEvent(UISkillButtonEvent skillButtonEvent)
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        if (currentSelectedButton != skillButtonEvent)
        {
            currentSelectedButton = skillButtonEvent;

            SkillTree skillTree = skillManager.skillTree;
            if (skillButtonEvent.magicType == SkillButtonMagicType.Warrior)
            {
                this.skillName.text = skillTree.combatSkills.routes[skillButtonEvent.routeIndex][skillButtonEvent.index].name;
                this.skillDescription.text = skillTree.combatSkills.routes[skillButtonEvent.routeIndex][skillButtonEvent.index].GetDescription();
                if (skillTree.combatSkills.routes[skillButtonEvent.routeIndex][skillButtonEvent.index].IsLevelLimited())                    
                {
                    // A level-limited skill shows the limit label in NGUI colour tags followed by
                    // the required level; otherwise combat skills show their extra description.
                    this.skillExtra.text = "[00ffb4]" + GlobalStringManager.dict["skill_level_limit"] + "[ff0000]" +
                        skillTree.combatSkills.routes[skillButtonEvent.routeIndex][skillButtonEvent.index].GetLimitedLevel();
                }
                else
                {
                    this.skillExtra.text = skillTree.combatSkills.routes[skillButtonEvent.routeIndex][skillButtonEvent.index].GetExtraDescription();
                }
            }
            else
            {
                this.skillName.text = skillTree.passiveSkills[skillButtonEvent.index].name;
                this.skillDescription.text = skillTree.passiveSkills[skillButtonEvent.index].GetDescription();
                if (skillTree.passiveSkills[skillButtonEvent.index].IsLevelLimited())
                {
                    this.skillExtra.text = "[00ffb4]" + GlobalStringManager.dict["skill_level_limit"] + "[ff0000]" +
                        skillTree.passiveSkills[skillButtonEvent.index].GetLimitedLevel();
                }
                else
                {
                    // Passive skills that are not level-limited have no extra text.
                    this.skillExtra.text = string.Empty;
                }
            }

            RefreshSkills();
        }
    }
    public override bool IsLevelLimited()
    {
        return !MonoInstance<World>.instance.player.skillManager.CanUseSkill();
    }
    /// <summary>
    /// Walks the routes in order and fills combatSkillEntrys with one running index, so the entry
    /// order must match the flattened routes. With routes of 3 and 4 skills, route 1 skill 0 is
    /// entry 3. An entry array shorter than the total throws IndexOutOfRangeException.
    /// </summary>
    private void RefreshSkills()
    {
        this.skillPoints.text = skillManager.SkillPoints.ToString();
        SkillTree skillTree = skillManager.skillTree;
        int index = 0;
        int route = 0;
        int currentIndex;

        for (route = 0; route < skillTree.combatSkills.routes.Length; route++)
        {
            currentIndex = 0;
            for (currentIndex = 0; currentIndex < skillTree.combatSkills.routes[route].Count; currentIndex++)
            {
                // With no route chosen (selected below 0), only the first skill of each route can
                // be picked. Once a route is chosen, its skills open in sequence, and every skill
                // in the other routes becomes unselectable.
                if (skillTree.combatSkills.selected < 0 && currentIndex == 0)
                {
                    combatSkillEntrys[index].SetSelectable();
                }
                else if (skillTree.combatSkills.selected < 0 && currentIndex > 0)
                {
                    combatSkillEntrys[index].SetUnselectable();
                }
                else if (route == skillTree.combatSkills.selected)
                {
                    if (currentIndex == 0)
                    {
                        combatSkillEntrys[index].SetSelectable();
                    }
                    else if (skillTree.combatSkills.routes[route][currentIndex - 1].level > 0)
                    {
                        combatSkillEntrys[index].SetSelectable();
                    }
                    else
                    {
                        combatSkillEntrys[index].SetUnselectable();
                    }
                }
                else
                {
                    combatSkillEntrys[index].SetUnselectable();
                }

                // Level and selection highlight are drawn for every entry, whether or not it is
                // selectable.
                combatSkillEntrys[index].SetLevel(skillTree.combatSkills.routes[route][currentIndex].level);
                if (combatSkillEntrys[index].buttonEvent == currentSelectedButton)
                {
                    combatSkillEntrys[index].SetSelected();
                }
                else
                {
                    combatSkillEntrys[index].SetUnselected();
                }                

                index++;
            }            
        }

        // Passive entries are matched to skills by position and have no selectability rule.
        for (currentIndex = 0; currentIndex < skillTree.passiveSkills.Count; currentIndex++)
        {
            passiveSkillEntrys[currentIndex].SetLevel(skillTree.passiveSkills[currentIndex].level);
            if (passiveSkillEntrys[currentIndex].buttonEvent == currentSelectedButton)
            {
                passiveSkillEntrys[currentIndex].SetSelected();
            }
            else
            {
                passiveSkillEntrys[currentIndex].SetUnselected();
            }
        }
    }
    /// <summary>
    /// Offers the reset only when its coin cost is positive; a cost of 0 does nothing beyond the
    /// sound.
    /// </summary>
    public void ResetSkillTree()
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        int resetMoney = skillManager.skillTree.ResetMoney;
        if (resetMoney > 0)
        {
            MonoInstance<GameSceneController>.instance.uiPurchaseComfirmation.Show(
                GlobalStringManager.dict["purchase_reset_skills"],
                resetMoney,
                MoneyType.Coin, 
                new PurchaseCallBack(this.ResetSkillTreeCallBack),
                JumpType.SkillReset);
        }
    }
    /// <summary>
    /// Runs after the purchase is confirmed. It clears the extra line, while the name and
    /// description keep their text.
    /// </summary>
    private void ResetSkillTreeCallBack()
    {
        skillManager.ResetSkillTree();
        RefreshSkills();
        this.skillExtra.text = string.Empty;
    }
    /// <summary>
    /// The selection is cleared before RefreshSkills, so no entry comes up highlighted when the tab
    /// opens.
    /// </summary>
    public override void Show()
    {
        skillManager = MonoInstance<World>.instance.player.skillManager;
        this.skillName.text = string.Empty;
        this.skillDescription.text = string.Empty;
        this.skillExtra.text = string.Empty;
        base.Show();
        this.currentSelectedButton = null;
        RefreshSkills();
    }
    /// <summary>
    /// With no button selected, this does nothing. After a successful level-up the detail panel is
    /// rewritten from the upgraded skill and the entries are redrawn; a failed upgrade leaves both
    /// untouched.
    /// </summary>
    public void UpgradeCurrentSelected()
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
        UISkillButtonEvent skillButton = this.currentSelectedButton;
        if (skillButton != null)
        {
            SkillTree skillTree = skillManager.skillTree;
            bool levelUpSucceed = false;
            if (skillButton.magicType == SkillButtonMagicType.Warrior)
            {
                levelUpSucceed = skillManager.LevelUpSkill(skillTree.combatSkills.routes[skillButton.routeIndex][skillButton.index]);
                if (levelUpSucceed)
                {
                    this.skillName.text = skillTree.combatSkills.routes[skillButton.routeIndex][skillButton.index].name;
                    this.skillDescription.text = skillTree.combatSkills.routes[skillButton.routeIndex][skillButton.index].GetDescription();
                    if (skillTree.combatSkills.routes[skillButton.routeIndex][skillButton.index].IsLevelLimited())
                    {
                        this.skillExtra.text = "[00ffb4]" + GlobalStringManager.dict["skill_level_limit"] + "[ff0000]" +
                            skillTree.combatSkills.routes[skillButton.routeIndex][skillButton.index].GetLimitedLevel(); 
                    }
                    else
                    {
                        this.skillExtra.text = skillTree.combatSkills.routes[skillButton.routeIndex][skillButton.index].GetExtraDescription();
                    }
                }
            }
            else
            {
                levelUpSucceed = skillManager.LevelUpSkill(skillTree.passiveSkills[skillButton.index]);
                if (levelUpSucceed)
                {
                    this.skillName.text = skillTree.passiveSkills[skillButton.index].name;
                    this.skillDescription.text = skillTree.passiveSkills[skillButton.index].GetDescription();
                    if (skillTree.passiveSkills[skillButton.index].IsLevelLimited())
                    {
                        this.skillExtra.text = "[00ffb4]" + GlobalStringManager.dict["skill_level_limit"] + "[ff0000]" +
                            skillTree.passiveSkills[skillButton.index].GetLimitedLevel();
                    }
                    else
                    {
                        this.skillExtra.text = string.Empty;
                    }
                }
            }

            if (levelUpSucceed)
            {
                this.RefreshSkills();
            }
        }
    }
}
