/*
 * Holds the player's five armor slots and moves items between them and the world item package.
 * Each slot index pairs a tool type offset from ToolType.Cloth with an ItemToolProperty and a
 * package entry; totalArmorDefense is kept as the running sum of equipped defense, pushed to the
 * status UI on each change, and the slot's equipment material is switched to match. Awake must run
 * before any other call, since it creates the slot arrays.
 */
using UnityEngine;

public class ArmorManager : MonoBehaviour 
{
	public NewUIPlayerStatus		uiPlayerStatus;
	public EquipMaterialController 	equipMaterialController;
		
	private	ItemToolProperty[]			armorProperties;
	private ItemPackageEntry[]			armorPackageEntry;
	
	private	int							totalArmorDefense;

	void Awake()
	{
		armorProperties					=	new ItemToolProperty[5];
		// Every slot starts as a copy of ItemPackageEntry.emptyPackageEntry.
		armorPackageEntry				=	new ItemPackageEntry[] 	{
																		new ItemPackageEntry(0, 0),
																		new ItemPackageEntry(0, 0),
																		new ItemPackageEntry(0, 0),
																		new ItemPackageEntry(0, 0),
																		new ItemPackageEntry(0, 0) 
																	};
		for (int i = 0; i < armorPackageEntry.Length; i++)
			armorPackageEntry[i].Clone(ItemPackageEntry.emptyPackageEntry);
		totalArmorDefense				=	0;
	}
	
	public void EquipArmor(int index, ItemPackageEntry itemPackageEntry)
	{
		// Proceeds only when the slot is already empty or its current item could be returned to
		// the package; if the package has no room, nothing changes. An item with a negative id
		// just clears the slot.
		if (armorPackageEntry[index].id < 0 || armorPackageEntry[index].count < 0 || UnequipArmor(index))
		{
			int         id                          =   itemPackageEntry.id;
			if (id < 0)
			{
				UnequipArmor(index);
				return;
			}
			
			if (index < 0 || index >= armorProperties.Length)
			    return;
			
			ItemCommonProperty              commonProperty              =   Item.GetItemProperty(id);
			if (commonProperty == null || commonProperty.itemType != ItemType.Armor)
			{
				UnequipArmor(index);
				return;
			}

			// The slot must match the armor's tool type: slot 0 takes ToolType.Cloth, slot 1 the
			// next value, and so on; a mismatched item clears the slot instead.
			if ((commonProperty as ItemToolProperty).toolType != ToolType.Cloth + index)
			{
				UnequipArmor(index);
				return;
			}
			
			ItemToolProperty    property            =   commonProperty as ItemToolProperty;
			
			armorProperties[index]                  =   property;
			armorPackageEntry[index].Clone(itemPackageEntry);
			
			totalArmorDefense                       +=  property.defense;
			uiPlayerStatus.SetDefenseLevel(totalArmorDefense);

			// The whole stack given is equipped and removed from the package.
			World.instance.itemPackage.RemoveItem(itemPackageEntry, itemPackageEntry.count);
			
			equipMaterialController.ChangeMaterial(index, property.itemMaterial);
		}
	}

	/// <summary>
	/// These getters return null or -1 for an out-of-range index instead of throwing.
	/// </summary>
	public ItemToolProperty GetArmorProperty(int index)
	{
		if (index < 0 || index >= armorProperties.Length)
			return null;
		return armorProperties[index];
	}

	public	int	GetItemId(int index)
	{
		if (index < 0 || index >= armorPackageEntry.Length)
			return -1;
		return armorPackageEntry[index].id;
	}

	public	ItemPackageEntry	GetPackageEntry(int index)
	{
		if (index < 0 || index >= armorPackageEntry.Length)
			return null;
		return armorPackageEntry[index];
	}

	public	int	GetTotalArmorDefense()		
	{
		return totalArmorDefense; 
	}

	public void ReduceDurability()
	{
		for (int i = 0; i < armorPackageEntry.Length; i++)
		{
			if (armorPackageEntry[i].id != -1)
			{
				armorPackageEntry[i].ReduceDurability();
				// Reaching zero durability costs one item of the stack, the next one starting at
				// full durability, and a count of zero empties the slot.
				if (armorPackageEntry[i].durability <= 0)
				{
					armorPackageEntry[i].count	--;
					armorPackageEntry[i].durability	=	armorProperties[i].durability;
				}
				if (armorPackageEntry[i].count <= 0)
				{
					UnequipArmor(i);
				}
			}
		}
	}
	
	private bool UnequipArmor(int index)
	{
		if (index < 0 || index >= armorProperties.Length || armorPackageEntry[index].id < 0)
			return false;
		
		// When AddItem's result is less than the slot count, the item stays equipped and false is
		// returned, so EquipArmor will not overwrite it.
		if (armorPackageEntry[index].count > World.instance.itemPackage.AddItem(armorPackageEntry[index].id, armorPackageEntry[index].count, armorPackageEntry[index].durability))
			return false;
		
		// Defense is subtracted only when a property was recorded, keeping the running total in
		// step with the equipped slots.
		if (armorProperties[index] != null)
		{
			totalArmorDefense		-=	armorProperties[index].defense;
			uiPlayerStatus.SetDefenseLevel(totalArmorDefense);
		}
		
		armorProperties[index]		=	null;
		this.armorPackageEntry[index].Clone(ItemPackageEntry.emptyPackageEntry);
		
		equipMaterialController.ChangeMaterial(index, ItemMaterial.None);
		
		return true;
	}
}
