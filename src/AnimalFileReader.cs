/*
 * Loads two CSV text assets from Resources into world managers: tamable mount data into the
 * tamed-entity manager, then dungeon definitions into the portal controller. Both readers skip the
 * first row as a header, split rows on newlines and cells on commas, and use '#' to separate lists
 * inside a cell. Any exception, including a missing asset or a malformed cell, is logged and
 * turned into a false result; rows read before the failure stay applied.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

public class AnimalFileReader
{
	private const string		ANIMAL_FEEDING_FILE_NAME						=	"Animal_Feeding";
	private const string		DUNGEON_FILE_NAME								=	"Dungeon_Basic";
	
    public static bool SetAnimalAttribute()
    {
        // The && short-circuits, so dungeons load only when the feeding data loaded successfully.
        return (SetMountFeeding() && SetDungeon());
    }
	
	private static bool SetDungeon()
	{
		string 			path 	= 	DUNGEON_FILE_NAME;
		TextAsset 		ta 		= 	Resources.Load(path) as TextAsset;
        
		try
		{
			PortalController		controller	=	World.instance.portalController;
			string[]				rows		=	ta.text.Trim().Split(new char[]{'\n'});
			List<PortalInfo>		portals		=	new List<PortalInfo>();
			// The empty list is handed to the controller before any row is parsed and filled
			// afterwards.
			controller.SetDungeonList(portals);
			// Columns read: 0 portal text, 1 biome, 2 monster, 3 level limit, 5 and 6 consumables
			// with their counts, 7 and 8 dropouts with their counts, 9 description, 10 to 12
			// health, damage and defense ratios, 13 optional coin reward.
			for (int i = 1; i < rows.Length; i++)
			{
				string[]			columns		=	rows[i].Trim().Split(new char[]{','});
				
				DungeonInfo			info		=	new DungeonInfo();
				info.biomeID					=	int.Parse(columns[1]);
				info.monsterID					=	int.Parse(columns[2]);
				info.levelLimit					=	int.Parse(columns[3]);
				// A comma would split the cell, so the description stores commas as '#' and they
				// are restored here.
				info.description				=	columns[9].Replace('#', ',');
				
				// Floats are parsed with the invariant culture, so '.' is the decimal separator
				// whatever the device locale.
				info.healthRadio				=	float.Parse(columns[10], CultureInfo.InvariantCulture);
				info.damageRadio				=	float.Parse(columns[11], CultureInfo.InvariantCulture);
				info.defenseRadio				=	float.Parse(columns[12], CultureInfo.InvariantCulture);
				
				// An empty cell leaves coinRewards at -1.
				int                     coin    =   -1;
				if (string.IsNullOrEmpty(columns[13]) == false)
				    coin    =   int.Parse(columns[13]);
				info.coinRewards                =   coin;
                
				string[]     				consumables =   columns[5].Trim().Split(new char[]{'#'});
				string[]     				countsOfUse	=   columns[6].Trim().Split(new char[]{'#'});
				// Paired '#' lists must have equal lengths; e.g. "3#7" with "1" throws and fails
				// the whole load.
				if (consumables.Length != countsOfUse.Length)
				{
					throw new Exception("Dungeon consumable array length not match");
				}
				List<DungeonInfo.ItemUnion> 	consumableItems =	new List<DungeonInfo.ItemUnion>();
				for (int j = 0; j < consumables.Length; j++)
				{
					consumableItems.Add(new DungeonInfo.ItemUnion(int.Parse(consumables[j]), int.Parse(countsOfUse[j])));
				}
				
				info.consumableItems			=	consumableItems;
				
				string[]     				dropouts	=   columns[7].Trim().Split(new char[]{'#'});
				string[]     				counts		=   columns[8].Trim().Split(new char[]{'#'});
				if (dropouts.Length != counts.Length)
				{
					throw new Exception("Dungeon dropout array length not match");
				}
				List<DropoutUnion> 	dropoutItems 	=	new List<DropoutUnion>();
				// Keeps each dropout ID once, in first-seen order, while dropoutItems keeps every
				// entry including repeats.
				List<int>			uniqueDropouts	=	new List<int>();
				for (int j = 0; j < dropouts.Length; j++)
				{
					int			id		=	int.Parse(dropouts[j]);
					dropoutItems.Add(new DropoutUnion(id, int.Parse(counts[j])));
					if (uniqueDropouts.Contains(id) == false)
					{
						uniqueDropouts.Add(id);
					}
				}
                
				info.dropoutItems				=	dropoutItems;
				info.uniqueDropoutItemIDs		=	uniqueDropouts;
				
				// The StringBuilder starts with the first cell and a capacity of 25.
				portals.Add(new DungeonPortalInfo(new StringBuilder(columns[0], 25), info));
           }
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
			return false;
		}
		return true;
	}
	
	private static bool SetMountFeeding()	// Feeding
	{
		string 			path 	= 	ANIMAL_FEEDING_FILE_NAME;
		TextAsset 		ta 		= 	Resources.Load(path) as TextAsset;

		try
		{
			TamedEntityManager     entityManager    =   World.instance.tamedEntityManager;
			
			string[]				rows			=	ta.text.Trim().Split(new char[]{'\n'});
			// Columns: 0 id, 1 price, 2 to 6 favorability settings, 7 '#'-separated food IDs, 8
			// money type as an integer.
			for (int i = 1; i < rows.Length; i++)
			{
				string[]			columns			=	rows[i].Trim().Split(new char[]{','});
				
				TamedEntity			entity			=	new TamedEntity();
				
				entity.isUnlocked					=	false;
				entity.id							=	int.Parse(columns[0]);
				entity.moneyType					=	(MoneyType)int.Parse(columns[8]);
				entity.price						=	int.Parse(columns[1]);
				
				entity.summoningFavorability		=	float.Parse(columns[2], CultureInfo.InvariantCulture);
				entity.maxSummoningFavorability		=	int.Parse(columns[3]);
				entity.summoningSucceedFavorability	=	int.Parse(columns[4]);
				entity.summoningFavorDec			=	float.Parse(columns[5], CultureInfo.InvariantCulture);
				entity.summoningFavorDecPerMeter	=	float.Parse(columns[6], CultureInfo.InvariantCulture);
				
                string[]                        foods       =   columns[7].Trim().Split(new char[]{'#'});
                List<int>                       feedIDs     =   new List<int>();
                foreach (string foodStr in foods)
                {
                    feedIDs.Add(int.Parse(foodStr));
                }
				entity.feedController                       =   new FeedController(entity, feedIDs);

				// Data row i fills slot i-1, so the array needs room for every data row; an extra
				// row throws and fails the load.
				entityManager.entitiesCanBeTamed[i-1]	=	entity;
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + e.StackTrace);
			return false;
		}
		return true;
	}
}
