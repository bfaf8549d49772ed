/*
 * Data for one inventory slot: item id, count, durability, max durability and price, where a
 * negative id marks the slot as empty.
 */
using UnityEngine;

//背包里的物体
public class ItemPackageEntry
{
    /// <summary>
    /// Shared by every empty slot, so its fields must not be edited; id, count, durability and
    /// Price are -1.
    /// </summary>
    public static  readonly ItemPackageEntry emptyPackageEntry = new ItemPackageEntry(-1,-1,-1,-1);
    public int id;
    public int count;
    public int durability;
    public int maxDurability;
    public int Price;

    public ItemPackageEntry()
    {
    }

    public ItemPackageEntry(int id, int count)
    {
        this.id = id;
        this.count = count;
    }

    public ItemPackageEntry(int id, int count, int durability)
        : this(id, count)
    {
        this.durability = durability;
    }
    public ItemPackageEntry(int id, int count, int durability,int price)
        : this(id, count, durability)
    {
     this.Price=price;
    }
    /// <summary>
    /// 复制其他对象
    /// </summary>
    /// <param name="other"></param>复制id,count,durability,maxDurability等元素到该对象
    public void Clone(ItemPackageEntry other)
    {
        // Copies field by field into this object, so the two stay separate instances.
        this.id = other.id;
        this.count = other.count;
        this.durability = other.durability;
        this.maxDurability = other.maxDurability;
        this.Price = other.Price;
    }

    public void ReduceDurability()
    {
        // Floors at 0, so further calls on a worn-out entry keep it at 0.
        this.durability = Mathf.Max(this.durability - 1, 0);
    }
}
