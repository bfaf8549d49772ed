/*
 * Turns a raw stat value into a fill ratio against a per-type maximum; for example, value 10 for
 * id 0 (maximum 20) gives 0.5.
 */
using UnityEngine;

public struct ItemSpecific {
    /**
     * Resize if necessary
     */
    private static float[] maxSpecific;
    
    public int specificID;
    public float fillAmount;
    
    public ItemSpecific(int id, float specific)
    {
        this.specificID = id;
        // Ids outside the seven-entry table, including Weight (7) and Invalid (-1), get a fill
        // amount of 0.
        if (id >=0 && id < maxSpecific.Length)
        {
            this.fillAmount = specific / maxSpecific[id];
        }
        else
        {
            this.fillAmount = 0f;
        }
    }

    static ItemSpecific()
    {
        maxSpecific = new float[] { 20f, 20f, 15f, 15f, 15f, 15f, 15f };
    }
}

public enum ItemSpecificType
{
    Invalid = -1,
    Defense = 0,
    CarrySpeedDown = 1,
    SawSpeedUp = 2,
    ReverseSpeedUp = 3,
    PickaxeSpeedUp = 4,
    AttackDamage = 5,
    MoveSpeed = 6,
    Weight = 7
}
