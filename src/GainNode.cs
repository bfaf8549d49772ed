/// <summary>
/// Rebuilds extraDescription with the current magic cost and, when the next cost differs, the
/// signed change after a bracketed tag. Nothing is written when the next cost is 0. Example: costs
/// of 10 and 13 give "Cost: 10" followed by "+3".
/// </summary>
public class GainNode : NodeCombat {

    public override void ChangeExtraDescription() {
        this.extraDescription.Length = 0;
        int magicCost = this.GetMagicCost();
        int nextMagicCost = this.GetNextMagicCost();
        if (nextMagicCost != 0) {
            this.extraDescription.Append("[00ffb4]Cost: ");
            this.extraDescription.Append(magicCost);
            if (magicCost != nextMagicCost) {
                int costChange = nextMagicCost - magicCost;
                if (costChange > 0) {
                    this.extraDescription.Append("[ff0000]+");
                } else {
                    this.extraDescription.Append("[f4e200]-");
                }
                this.extraDescription.Append(UnityEngine.Mathf.Abs(costChange));
            }
        }
    }

}
