/*
 * Rebuilds a magic node's upgrade text from its current and next damage and magic cost, using
 * [rrggbb] color tags.
 */
using UnityEngine;

public class MagicNode : NodeCombat {
	public override void ChangeExtraDescription ()
	{
		extraDescription.Length = 0;
		
		float currentDamage = GetDamage ();
		float nextDamage = GetNextDamage ();
		
		int currentCost = GetMagicCost ();
		int nextCost = GetNextMagicCost ();
		
		// A next value of 0 drops the whole section. Damage going from 10 to 12 appends
		// [00ffb4]Damage: 10[f4e200]+2 and then a space.
		if (nextDamage != 0) { 
			extraDescription.Append ("[00ffb4]Damage: ");
			extraDescription.Append (currentDamage);
			
			if (nextDamage != currentDamage) {
				float damageChange = nextDamage - currentDamage;
				if (damageChange > 0)
					extraDescription.Append ("[f4e200]+");
				else
					extraDescription.Append ("[ff0000]-");
				
				extraDescription.Append (Mathf.Abs (damageChange));
				extraDescription.Append (" ");
			} else {
				extraDescription.Append ("    ");
			}
		}
		
		if (nextCost != 0) {
			extraDescription.Append ("[00ffb4]Cost: ");
			extraDescription.Append (currentCost);
			
			// Cost colors are the reverse of damage: a higher next cost shows red with +, and a
			// lower one shows yellow with -.
			if (currentCost != nextCost) {
				int costChange = nextCost - currentCost;
				if (costChange > 0)
					extraDescription.Append ("[ff0000]+");
				else
					extraDescription.Append ("[f4e200]-");
				
				extraDescription.Append (Mathf.Abs (costChange));
			}
		}
	}
}
