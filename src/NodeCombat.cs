/*
 * Holds per-level tables for a combat skill: cool time, magic cost and speed, plus the base
 * class's addition array. Each getter returns the entry indexed by the current level. SetNode
 * hands the shared fields to the base overload and then stores the three extra tables. LevelUp
 * calls ChangeExtraDescription after every successful base level-up, so a subclass can rebuild
 * extraDescription for the new level. Every array therefore needs at least level + 1 entries.
 */
using System.Text;

public class NodeCombat : SkillNode {
    public float[] coolTime;

    protected StringBuilder extraDescription;
    public int[] magicCost;
    public float[] speed;

    public NodeCombat() {
        level = 0;
        extraDescription = new StringBuilder();
    }

    public virtual void ChangeExtraDescription() {}

    protected override void FlurryRecord() {
        Platform.FlurryCombatLevelUp(name, level);
    }

    public float GetCoolTime() {
        return coolTime[level];
    }

    /// <summary>
    /// GetDamage and GetGainAddition read the same addition entry, and GetDuration and GetSpeed
    /// read the same speed entry.
    /// </summary>
    public float GetDamage() {
        return addition[level];
    }

    public float GetDuration() {
        return speed[level];
    }

    public string GetExtraDescription() {
        return extraDescription.ToString();
    }

    public float GetGainAddition() {
        return addition[level];
    }

    public int GetMagicCost() {
        return magicCost[level];
    }

    public float GetNextDamage() {
        // At or past maxLevel the current entry is returned instead of reading beyond the cap; for
        // example, level 2 with maxLevel 5 returns addition[3].
        return (level >= maxLevel)?
            addition[level] : addition[level + 1];
    }

    public int GetNextMagicCost() {
        return (level >= maxLevel)?
            magicCost[level] : magicCost[level + 1];
    }

    public float GetSpeed() {
        return speed[level];
    }

    public override bool LevelUp() {
        if (base.LevelUp()) {
            ChangeExtraDescription();
            return true;
        }
        else {
            return false;
        }
    }

    public void SetNode(string name, string description, float[] addition,
        int[] resetMoney, float[] coolTime, int[] magicCost,
        float[] speed, int[] levelLimited)
    {
        SetNode(name, description, addition, resetMoney, levelLimited);
        this.coolTime = coolTime;
        this.magicCost = magicCost;
        this.speed = speed;
    }
}
