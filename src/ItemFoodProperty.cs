/*
 * Food variant of the common item property that adds a food level and a saturation value. Only the
 * two constructors that take food values set isEatable, and the constructors without a fuelEnergy
 * argument pass 0 energy to the base.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemFoodProperty : ItemCommonProperty
{

    public bool isEatable;
    public int foodLevelValue;
    public float foodSaturationLevelValue;

    public ItemFoodProperty(ItemType itemType, bool isItemFue)
        : base(itemType, isItemFue, 0)
    {
        foodLevelValue = 0;
        foodSaturationLevelValue = 0;
        isEatable = false;
    }
    public ItemFoodProperty(ItemType itemType, bool isItemFue, int fuelEnergy)
        : base(itemType, isItemFue, fuelEnergy)
    {
        foodLevelValue = 0;
        foodSaturationLevelValue = 0;
        isEatable = false;
    }
    public ItemFoodProperty(ItemType itemType, bool isItemFue, int foodLevelValue, float foodSaturationLevelValue)
        : base(itemType, isItemFue, 0)
    {
        this.foodLevelValue = foodLevelValue;
        this.foodSaturationLevelValue = foodSaturationLevelValue;
        isEatable = true;
    }

    public ItemFoodProperty(ItemType itemType, bool isItemFue, int fuelEnergy, int foodLevelValue, float foodSaturationLevelValue)
        : base(itemType, isItemFue, fuelEnergy)
    {
        this.foodLevelValue = foodLevelValue;
        this.foodSaturationLevelValue = foodSaturationLevelValue;
        isEatable = true;
    }
    /// <summary>
    /// Replaces the description's specific list: an eatable item gets one ItemSpecific whose first
    /// argument is 1 and whose second is its food level, and any other item gets an empty list. It
    /// returns this so calls can be chained.
    /// </summary>
    public override ItemCommonProperty SetDescription(ItemDescription description)
    {
        this.description = description;
        List<ItemSpecific> specificList = new List<ItemSpecific>();
        if (isEatable)
        {
            specificList.Add(new ItemSpecific(1, foodLevelValue));
        }

        description.specific = specificList;
        return this;
    }
}
