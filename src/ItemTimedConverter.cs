/*
 * Runs a fuel-driven crafting queue. Recipes are queued as bundles, UpdateTick burns fuel to
 * advance them, and ClaimAndRemoveCompound hands finished items out through ClaimResult. Queue
 * slots start at one and can be unlocked up to eleven, with prices and currencies taken from
 * static tables that the first constructor call builds. Position, unlocked slots, fuel and queue
 * round-trip through GetNbtData and SetNbtData. UpdateTick also refreshes the shared converter
 * window when it shows this instance, and it reports when burning switches on or off.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LibNbt.Tags;

public class ItemTimedConverter : ItemConverter
{
    public enum ConverterProcessingType
    {
        Start,
        Stationary,
        End
    }

    /// <summary>
    /// Total number of slots that can ever be unlocked; it also sets the size of both static price
    /// tables.
    /// </summary>
    private const int MAX_QUEUE_COUNT = 11;

    /// <summary>
    /// Number of unlocked queue slots. AddCompound and AddCompoundBundle only add a new bundle
    /// while the queue is shorter than this.
    /// </summary>
    private int activedQueueCount = 1;
    private List<CompoundBundle> compoundBundleQueue = new List<CompoundBundle>();
    
    //fuel
    public int energyItemId = -1;
    /// <summary>
    /// Fuel items still in stock; UpdateTick turns one into leftEnergy each time leftEnergy runs
    /// out.
    /// </summary>
    public int energyCount = 0;
    /// <summary>
    /// Remaining processing steps from the fuel item now burning; each step on a bundle spends one.
    /// </summary>
    public int leftEnergy = 0;
    /// <summary>
    /// Burning state at the end of the previous UpdateTick, so that Start and End are reported only
    /// on a change.
    /// </summary>
    bool isLastUpdateBurning = false;

    /// <summary>
    /// Indexed by the current slot count; shared by all converters and filled once, by the first
    /// constructor call.
    /// </summary>
    private static int[] expandPrice;    
    private static MoneyType[] expandMoneyType;	       
    	
    /// <summary>
    /// Block position; a negative y means no converter is placed, as IsConverterExist reads it.
    /// </summary>
    private Vector3i pos;
    
    public ItemTimedConverter(ItemPackage _itemPackage) : base(_itemPackage)
    {
        activedQueueCount = 1;

        compoundBundleQueue = new List<CompoundBundle>();

        //Init fuel
        energyItemId = -1;
        activedQueueCount = 1;

        //Init static fields
        if (expandPrice == null)
        {
            expandPrice = new int[MAX_QUEUE_COUNT];        		

            for (int i = 0; i < MAX_QUEUE_COUNT; i++)
            {
                // Price grows with the square of the index: with one slot active the next costs
                // 1*1*4 = 4, and with five active it costs 5*5*4 = 100.
                expandPrice[i] = i * i * 4;
            }
        }
        if (expandMoneyType == null)
        {
            expandMoneyType = new MoneyType[MAX_QUEUE_COUNT];

            for (int i = 0; i < MAX_QUEUE_COUNT; i++)
            {
                // Currency alternates by index: even entries get MoneyType value 0 and odd entries
                // get value 1.
                expandMoneyType[i] = (MoneyType)(i % 2);
            }            
        }       
    }
    
    /// <summary>
    /// Unlocks one more slot and returns false once eleven are active; no price is charged here.
    /// </summary>
    public bool AddActivedQueueCount()
    {
        if (activedQueueCount < MAX_QUEUE_COUNT)
        {
            activedQueueCount++;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Materials are consumed only when the recipe was actually queued, so a rejected recipe costs
    /// nothing.
    /// </summary>
    public bool AddAndUseCompound(Compound c)
    {
        if (AddCompound(c))
        {
            UseMaterials(c);
            return true;
        }

        return false;
    }

    public bool AddCompound(Compound c)
    {
        // A recipe already in the queue stacks onto its bundle; otherwise it opens a new bundle
        // only while a free unlocked slot remains.
        if (IsCompoundOk(c))
        {
            for (int i = 0; i < compoundBundleQueue.Count; i++)
            {
                CompoundBundle bundle = compoundBundleQueue[i];
                // Reference comparison: only the very same Compound instance counts as a match.
                if ((object)bundle.compound == (object)c)
                {
                    // A bundle holds at most 16. A full bundle rejects the add instead of opening
                    // a second bundle for the same recipe.
                    if (bundle.count < 16)
                    {
                        bundle.count++;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            if (compoundBundleQueue.Count < activedQueueCount)
            {
                CompoundBundle bundle = new CompoundBundle(c);
                // The count is incremented from whatever the constructor set, and progress is
                // reset to zero.
                bundle.count++;
                bundle.finished = 0;
                bundle.percentage = 0;
                compoundBundleQueue.Add(bundle);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Adds a ready-made bundle unchanged if a slot is free. Unlike AddCompound, it does not merge
    /// with a bundle of the same recipe.
    /// </summary>
    public bool AddCompoundBundle(CompoundBundle cBundle)
    {
        if (compoundBundleQueue.Count < activedQueueCount)
        {
            compoundBundleQueue.Add(cBundle);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false only for an index past the end or a bundle with nothing finished. True can
    /// therefore mean that nothing was claimed.
    /// </summary>
    public bool ClaimAndRemoveCompound(int index)
    {
        if (index >= compoundBundleQueue.Count)
        {
            return false;
        }

        CompoundBundle bundle = compoundBundleQueue[index];

        if (bundle.finished == 0)
        {
            return false;
        }

        int claimedCount = 0;
        // Claims item by item until ClaimResult refuses. For example, with count 5 and finished 3,
        // a refusal on the third claim gives claimedCount 2, leaving count 3 and finished 1.
        for (int i = 0; i < bundle.finished; i++)
        {
            if (!ClaimResult(bundle.compound))
            {
                break;
            }

            claimedCount++;
        }

        // Nothing fit, so an error message is shown and the bundle keeps its numbers.
        if (claimedCount == 0)
        {
            MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_package_full"]);
        }

        bundle.count = Mathf.Max(0, bundle.count - claimedCount);
        bundle.finished -= claimedCount;

        // The bundle leaves the queue only when every item it held has been claimed, not merely
        // finished.
        if (bundle.count == 0)
        {
            compoundBundleQueue.RemoveAt(index);
        }

        return true;
    }

    /// <summary>
    /// Empties the queue and all fuel state; the unlocked slot count and the position are kept.
    /// </summary>
    public void Clear()
    {
        compoundBundleQueue.Clear();
        
        leftEnergy = 0;
        energyItemId = -1;
        energyCount = 0;
        isLastUpdateBurning = false;
    }

    public int GetActivedQueueCount()
    {
        return activedQueueCount;
    }

    public List<CompoundBundle> GetCurrentCompounds()
    {
        // Returns the live list rather than a copy, so callers that change it change the queue.
        return compoundBundleQueue;
    }

    public MoneyType GetExpandMoneyType()
    {
        // Reads the entry for the next slot at index activedQueueCount. Once all slots are open,
        // this returns Coin and GetExpandPrice returns 0.
        if (activedQueueCount < MAX_QUEUE_COUNT)
        {
            return expandMoneyType[activedQueueCount];
        }

        return MoneyType.Coin;
    }

    public int GetExpandPrice()
    {
        if (activedQueueCount < MAX_QUEUE_COUNT)
        {
            return expandPrice[activedQueueCount];
        }

        return 0;
    }

    public int GetMaxQueueCount()
    {
        return MAX_QUEUE_COUNT;
    }

    /// <summary>
    /// Position, unlocked slots, fuel and queue, for the chunk file; a bundle names its recipe by
    /// its index in CompundTable.compoundList.
    /// </summary>
    public NbtCompound GetNbtData()
    {
        NbtList queue = new NbtList("queue");
        foreach (CompoundBundle bundle in compoundBundleQueue)
        {
            // Each bundle keeps its count, finished items and in-progress percentage, so a
            // reloaded converter resumes in the middle of an item.
            queue.Tags.Add(new NbtCompound { Tags = { new NbtInt("compound", CompundTable.compoundList.IndexOf(bundle.compound)), new NbtInt("count", bundle.count), new NbtInt("finished", bundle.finished), new NbtInt("percentage", bundle.percentage) } });
        }
        return new NbtCompound
        {
            Tags =
            {
                new NbtInt("x", pos.x), new NbtInt("y", pos.y), new NbtInt("z", pos.z),
                new NbtInt("slots", activedQueueCount),
                new NbtInt("energyItemId", energyItemId), new NbtInt("energyCount", energyCount), new NbtInt("leftEnergy", leftEnergy),
                queue
            }
        };
    }

    /// <summary>
    /// Takes back what GetNbtData wrote.
    /// </summary>
    public void SetNbtData(NbtCompound data)
    {
        pos = new Vector3i(data.Get<NbtInt>("x").Value, data.Get<NbtInt>("y").Value, data.Get<NbtInt>("z").Value);
        activedQueueCount = data.Get<NbtInt>("slots").Value;
        energyItemId = data.Get<NbtInt>("energyItemId").Value;
        energyCount = data.Get<NbtInt>("energyCount").Value;
        leftEnergy = data.Get<NbtInt>("leftEnergy").Value;
        // The burning flag is derived rather than stored, so the first UpdateTick after loading
        // with fuel left does not report a fresh Start.
        isLastUpdateBurning = leftEnergy > 0;
        // Clearing first makes loading replace any existing queue instead of appending to it.
        compoundBundleQueue.Clear();
        foreach (NbtCompound tag in data.Get<NbtList>("queue").Tags)
        {
            // The stored index is resolved against compoundList, so that list must be in the same
            // order as when the data was written.
            CompoundBundle bundle = new CompoundBundle(CompundTable.compoundList[tag.Get<NbtInt>("compound").Value]);
            bundle.count = tag.Get<NbtInt>("count").Value;
            bundle.finished = tag.Get<NbtInt>("finished").Value;
            bundle.percentage = tag.Get<NbtInt>("percentage").Value;
            compoundBundleQueue.Add(bundle);
        }
    }

    public Vector3i GetPosition()
    {
        return pos;
    }

    public bool IsConverterExist()
    {
        return pos.y >= 0;
    }

    public bool IsFuelBurning()
    {
        return leftEnergy > 0;
    }

    public void SetPosition(Vector3i vec)
    {
        pos = vec;
    }

    /// <summary>
    /// Advances the queue by passedTicks steps. In each tick, every bundle with unfinished items
    /// gains one percentage point and costs one energy. For example, with two active bundles,
    /// leftEnergy 5 and no stock: ticks 1 and 2 spend 4, tick 3 spends 1 on the first bundle, then
    /// the second bundle finds no fuel and both loops stop.
    /// </summary>
    public ConverterProcessingType UpdateTick(int passedTicks)
    {
        // With nothing burning and no stock, the call changes no state and returns Stationary.
        if (leftEnergy > 0 || energyCount > 0)
        {
            if (passedTicks > 0)
            {
                NewUIConverter converterWindow = MonoInstance<GameSceneController>.instance.uiConverter;

                bool isFuelStateChanged = false,
                    isQueueStateChanged = false,
                    isPercentageStateChanged = false;

                int activeCount = 0;

                for (int j = 0; j < passedTicks; j++)
                {
                    for (int i = 0; i < compoundBundleQueue.Count; i++)
                    {
                        // Only bundles with items still to make draw energy.
                        if (compoundBundleQueue[i].count > compoundBundleQueue[i].finished)
                        {
                            //Take up fuel
                            if (leftEnergy <= 0)
                            {
                                if (energyCount <= 0)
                                {
                                    // Leaves the remaining bundles of this tick unserved; the
                                    // check after the inner loop then ends all further ticks.
                                    break;
                                }
                                else
                                {
                                    energyCount--;
                                    // One fuel item supplies its fuelEnergy in steps. The lookup
                                    // must come before the id is cleared when the last item is
                                    // taken.
                                    leftEnergy = Item.GetItemProperty(energyItemId).fuelEnergy;
                                    if (energyCount <= 0)
                                    {
                                        energyItemId = -1;
                                    }

                                    isFuelStateChanged = true;
                                }
                            }

                            activeCount++;
                            //Trigger energy and compound
                            leftEnergy--;

                            compoundBundleQueue[i].percentage++;
                            isPercentageStateChanged = true;

                            // Ten steps make one item: percentage runs from 0 to 9, and the tenth
                            // step rolls it back to 0 and adds one finished item.
                            if (compoundBundleQueue[i].percentage >= 10)
                            {
                                compoundBundleQueue[i].percentage = 0;

                                compoundBundleQueue[i].finished++;
                                isQueueStateChanged = true;
                            }
                        }
                    }

                    if (leftEnergy <= 0 && energyCount <= 0)
                    {
                        break;
                    }
                }

                // When no bundle needed work, burning fuel still drops by one per call, not per
                // tick, so an idle converter slowly burns out.
                if (activeCount == 0 && leftEnergy > 0)
                {
                    leftEnergy--;
                }

                if (isQueueStateChanged && MonoInstance<World>.instance.isTutorial)
                {
                    MonoInstance<TutorialManager>.instance.IsConverterFinished = true;
                }

                // The shared window is refreshed only while it is visible and bound to this same
                // instance, and only for the parts that changed.
                if (converterWindow.gameObject.active && (object)converterWindow.itemConverter == (object)this)
                {
                    if (isFuelStateChanged)
                    {
                        converterWindow.RefreshFuel();
                    }
                    if (isQueueStateChanged)
                    {
                        converterWindow.RefreshQueue(GetCurrentCompounds());
                    }

                    if (isPercentageStateChanged)
                    {
                        converterWindow.RefreshQueuePercentage(GetCurrentCompounds());
                    }
                }

                // Compared with the previous call, so each switch is reported once. A burn that
                // both starts and ends within one call reports neither Start nor End.
                if (!isLastUpdateBurning && leftEnergy > 0)
                {
                    isLastUpdateBurning = true;
                    return ConverterProcessingType.Start;
                }
                else if (isLastUpdateBurning && leftEnergy <= 0)
                {
                    isLastUpdateBurning = false;
                    return ConverterProcessingType.End;
                }
            }
        }

        return ConverterProcessingType.Stationary;
    }
}
