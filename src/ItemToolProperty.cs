/*
 * Describes a tool or weapon item through its material, tool type, damage and defense. Durability
 * is looked up per material in a static table, and SetDurability must fill that table before
 * durability is read. SetDescription builds the item's displayed stat list from these values.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemToolProperty : ItemCommonProperty
{
    /**
     * Fill all following arrays at program startup
     */
    private static int[] durabilityList;

    public ItemMaterial itemMaterial;
    public ToolType toolType;
    public float damage;
    public int defense;
    
    public ItemToolProperty(ItemType itemType, ToolType toolType, ItemMaterial itemMaterial, int damage = 0, int defense = 0)
        : base(itemType, false, 0)
    {
        this.toolType = toolType;
        this.itemMaterial = itemMaterial;
        this.damage = damage;
        this.defense = defense;
    }

    /// <summary>
    /// Adds a speed-up entry for saw, pickaxe and reversed tools, then attack damage and defense
    /// when they are positive. Weapons and other tool types get no speed entry. The description's
    /// whole specific list is replaced.
    /// </summary>
    public override ItemCommonProperty SetDescription(ItemDescription description)
    {
        this.description = description;
        List<ItemSpecific> specificList = new List<ItemSpecific>();
        if (toolType != ToolType.Weapon)
        {
            ItemSpecificType type = ItemSpecificType.Invalid;
            switch (toolType)
            {
                case ToolType.Saw:
                    type = ItemSpecificType.SawSpeedUp;
                    break;
                case ToolType.Pickaxe:
                    type = ItemSpecificType.PickaxeSpeedUp;
                    break;
                case ToolType.Reversed:
                    type = ItemSpecificType.ReverseSpeedUp;
                    break;
            }
            // Invalid (-1) marks a tool type that has no speed stat.
            if ((int)type >= 0)
            {
                specificList.Add(new ItemSpecific((int)type, BlockRemover.GetMaterialSpeedUp(this.itemMaterial)));
            }
        }
        if (this.damage > 0)
        {
            specificList.Add(new ItemSpecific((int)ItemSpecificType.AttackDamage, this.damage));
        }
        if (this.defense > 0)
        {
            specificList.Add(new ItemSpecific((int)ItemSpecificType.Defense, this.defense));
        }

        description.specific = specificList;
        return this;
    }
    
    /// <summary>
    /// durability, need fill before use
    /// </summary>
    public int durability { get { return durabilityList[(int)itemMaterial]; } }

    public static void SetDurability(int[] materialDurability)
    {
        durabilityList = materialDurability;
    }
}
