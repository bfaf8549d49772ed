/*
 * Loads four comma-separated text assets from Resources and fills static game tables with them:
 * item records with their type-specific properties, crafting recipes, drawing costs, and
 * per-material durability and speed values. Each reader splits the asset on '\n', skips the first
 * row as a header and trims every row, which also drops a trailing '\r' from CRLF files. Any
 * exception, such as a bad number, a short row or a missing asset, is logged and turns into a
 * false return. Rows handled before the failure stay written, except in the drawing and material
 * readers, which publish only after every row parses.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using StringReader = System.IO.StringReader;

public class ItemFileReader
{
	private const string ITEM_BASIC_FILE_NAME = "Item_Basic";
	private const string ITEM_COMPOUND_FILE_NAME = "Item_Compound";
	private const string ITEM_DRAWING_FILE_NAME = "Item_Drawing";
	private const string ITEM_MATERIAL_FILE_NAME = "Item_Material";

    /// <summary>
    /// Column 0 is the id, 1 and 3 the description texts, 2 the price, 4 the fuel energy, 5 and 6
    /// the feed values, 7 the type, 8 to 11 tool and armor data, and 12 and 13 food data. Columns 0
    /// to 7 are read for every row, so a row needs at least eight cells, a tool or armor row
    /// twelve, and a food row fourteen.
    /// </summary>
    public static bool SetItemBasic()
    {
        try
        {
            string[] rowsItem = (Resources.Load(ITEM_BASIC_FILE_NAME) as TextAsset).text.Trim().Split(new char[] { '\n' });
            //读取item各项基本属性，写入item属性链表
            for (int i = 1; i < rowsItem.Length; i++)//第一行为标题
            {
                string[] colItem = rowsItem[i].Trim().Split(new char[] { ',' });
                int itemId = int.Parse(colItem[0]);
                ItemType itemType = (ItemType)int.Parse(colItem[7]);
                // An existing Item for this id is reused; otherwise a new one is built whose
                // second argument is false only for tool/weapon and armor rows.
                Item curItem = Item.itemList[itemId];
                if (curItem == null)
                {
                    curItem = new Item(itemId, itemType == ItemType.ToolWeapons || itemType  == ItemType.Armor ? false : true);
                }

                // A blank cell means "not set": the price is set only when column 2 has a value,
                // and the fuel, feed, damage and food values below stay 0 when their cells are
                // blank.
                if (!string.IsNullOrEmpty(colItem[2]))
                {
                    curItem.SetPrice(int.Parse(colItem[2]));
                }


                //检查此物品是否为燃料，若为则读取其燃烧能量
                bool isFuel = !string.IsNullOrEmpty(colItem[4]);
                int fuelEnergy = 0;
                if (isFuel)
                {
                    fuelEnergy = int.Parse(colItem[4]);
                }
				
				//是否饱食度
				int feedLevel = 0;
				int feedReplenishLiquid = 0 ;
				if (!string.IsNullOrEmpty(colItem[5]))
				{
					feedLevel = int.Parse(colItem[5]) ;
				}

				if (!string.IsNullOrEmpty(colItem[6]))
				{
					feedReplenishLiquid = int.Parse(colItem[6]) ;
				}
				
                // Every branch must store an entry in Item.itemPropertyList[itemId], because the
                // feed values and description are applied to that entry after the switch.
                switch (itemType)
                {
                    
                    case ItemType.ToolWeapons:
					case ItemType.Armor:
						// The tool property gets no fuel data, so column 4 is ignored for these
						// rows, while the feed values still apply after the switch.
						ToolType toolType = (ToolType)int.Parse(colItem[8]);
						ItemMaterial material = (ItemMaterial)int.Parse(colItem[9]);
						int attackDamageType = 0;
						if (!string.IsNullOrEmpty(colItem[10]))
						{
							attackDamageType = int.Parse(colItem[10]);
						}

						//工具伤害值
						int damage = 0;
						if (!string.IsNullOrEmpty(colItem[11]))
						{
							damage = int.Parse(colItem[11]);
						}

						Item.itemPropertyList[itemId] = new ItemToolProperty(itemType,toolType,material,attackDamageType,damage);
						break;
					case ItemType.Food:
						int foodLevelValue = 0;
						if (!string.IsNullOrEmpty(colItem[12]))
						{
							foodLevelValue = int.Parse(colItem[12]);
						}

						float foodSaturationLevelValue = 0;
						if (!string.IsNullOrEmpty(colItem[13]))
						{
							foodSaturationLevelValue = float.Parse(colItem[13], CultureInfo.InvariantCulture);
						}
						// A row with food values 4 and 0.5 gets an eatable property with level 4;
						// with both blank or 0 it gets the constructor without food values, which
						// leaves isEatable false.
						if (foodLevelValue!=0 || foodSaturationLevelValue!= 0 )
						{
							Item.itemPropertyList[itemId] = new ItemFoodProperty(itemType, isFuel, fuelEnergy , foodLevelValue,foodSaturationLevelValue);
						}else
						{
							Item.itemPropertyList[itemId] = new ItemFoodProperty(itemType, isFuel, fuelEnergy);
						}
						break;
					// Only Blocks and Mis get a common property; any other type value throws, and
					// the catch turns that into a false return.
					default:
						if (itemType != ItemType.Blocks && itemType != ItemType.Mis)
						{
							throw new System.Exception("Wrong item type");
						}

						Item.itemPropertyList[itemId] = new ItemCommonProperty(itemType, isFuel, fuelEnergy);
						break;
				}

				Item.itemPropertyList[itemId].SetFeedProperty(feedLevel,feedReplenishLiquid);
				// Commas separate cells, so the description texts store commas as '#', and they
				// are turned back here; the third description argument is null.
				Item.itemPropertyList[itemId].SetDescription(new ItemCommonProperty.ItemDescription(colItem[1].Replace('#', ','), colItem[3].Replace('#', ','), null));
			}
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Columns 1 to 3 mark, by being non-empty, whether the recipe works in the bag, the workbench
    /// or the furnace. Columns 4 and 5 hold the product id and count, 6 and 7 hold '#'-separated id
    /// and count lists, and 8 holds an optional order value that defaults to -1.
    /// </summary>
    public static bool SetItemCompound()
    {
        try
        {
            string[] rowsCompound = (Resources.Load(ITEM_COMPOUND_FILE_NAME) as TextAsset).text.Trim().Split(new char[] { '\n' });
            //逐行读取合成表信息，写入合成表列表
            for (int i = 1; i < rowsCompound.Length; i++)//第一行为标题
            {
                string[] colCompound = rowsCompound[i].Trim().Split(new char[] { ',' });
                bool isInBag = !string.IsNullOrEmpty(colCompound[1]);
                bool isInWorkbench = !string.IsNullOrEmpty(colCompound[2]);
                bool isInFurnace = !string.IsNullOrEmpty(colCompound[3]);
                int productID = int.Parse(colCompound[4]);
                int productCount = int.Parse(colCompound[5]);
                string[] rewardIDArray = colCompound[6].Trim().Split(new char[] { '#' });
                string[] rewardCountArray = colCompound[7].Trim().Split(new char[] { '#' });
                
                // The two lists pair up by position, so their lengths must match. For example,
                // "3#5" with "2" throws, and recipes added from earlier rows remain in
                // CompundTable.
                if (rewardIDArray.Length != rewardCountArray.Length || rewardIDArray.Length == 0)
                {
                    throw new System.Exception("Resource count not match");
                }

				int houseOrder = -1;
				if (!string.IsNullOrEmpty(colCompound[8]))
				{
					houseOrder = int.Parse(colCompound[8]);
				}
				
                // A single pair uses the Compound overload that takes one id and one count. Longer
                // lists are parsed into arrays, so "3#5" and "2#1" give ids {3,5} and counts
                // {2,1}.
                if (rewardIDArray.Length == 1)
                {
					CompundTable.AddCompound(new Compound(productID, productCount, int.Parse(rewardIDArray[0]), int.Parse(rewardCountArray[0]), isInBag, isInWorkbench, isInFurnace,houseOrder));
                }
                else
                {
                    int[] tmpRewardIDList = new int[rewardIDArray.Length];
                    int[] tmpRewardCountList = new int[rewardIDArray.Length];
                    for (int j = 0; j < rewardIDArray.Length; j++)
                    {
                        tmpRewardIDList[j] = int.Parse(rewardIDArray[j]);
                        tmpRewardCountList[j] = int.Parse(rewardCountArray[j]);
                    }

					CompundTable.AddCompound(new Compound(productID, productCount, tmpRewardIDList, tmpRewardCountList, isInBag, isInWorkbench, isInFurnace,houseOrder));
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Loads only while GlobalData.drawingArray is null, so later calls return true at once. Rows
    /// fill a temporary array that is published only after all of them parse, so a failure leaves
    /// the global null and the next call tries again.
    /// </summary>
    public static bool SetItemDrawing()
    {
        if (GlobalData.drawingArray == null)
        {
            try
            {
                string[] rows = (Resources.Load(ITEM_DRAWING_FILE_NAME) as TextAsset).text.Trim().Split(new char[] { '\n' });
                CompoundDrawing[] tmpDrawingArray = new CompoundDrawing[rows.Length - 1];
                for (int i = 1; i < rows.Length; i++)
                {
                    string[] col = rows[i].Trim().Split(new char[] { ',' });
                    // Entry i-1 comes from data row i: column 1 is cast to MoneyType and column 2
                    // is the second CompoundDrawing argument, while column 0 is not read.
                    tmpDrawingArray[i - 1] = new CompoundDrawing((MoneyType)int.Parse(col[1]), int.Parse(col[2]));
                }
                GlobalData.drawingArray = tmpDrawingArray;
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message + "\n" + e.StackTrace);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Data row i sets durability slot i-1 from column 1, and the first six data rows also set
    /// speed-ratio slot i-1 from column 2. The arrays are fixed at 10 and 6, so an eleventh data
    /// row throws, while missing rows leave zeros.
    /// </summary>
    public static bool SetItemMaterial()
    {
        try
        {
            string[] rows = (Resources.Load(ITEM_MATERIAL_FILE_NAME) as TextAsset).text.Trim().Split(new char[] { '\n' });
            //读取并修改材料相关属性
            int[] tmpDurabilityList = new int[10];//常量
            float[] tmpSpeedRatioList = new float[6];//常量

            for (int i = 1; i < rows.Length; i++)
            {
                string[] col = rows[i].Trim().Split(new char[] { ',' });
                tmpDurabilityList[i - 1] = int.Parse(col[1]);
                if (i < 7)
                {
                    tmpSpeedRatioList[i - 1] = float.Parse(col[2], CultureInfo.InvariantCulture);
                }
            }

            //拍平数据进入运行时环节
            ItemToolProperty.SetDurability(tmpDurabilityList);
            // Neither setter runs unless every row parsed.
            BlockRemover.SetMaterialSpeedUp(tmpSpeedRatioList);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            return false;
        }

        return true;
    }
}
