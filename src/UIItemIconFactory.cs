/*
 * Singleton that maps item ids to sprite names and assigns shop price and count by item category.
 * Awake fills a 1024-slot lookup from textureIDEntrys and overwrites Prices and count for ids that
 * fall in a category. The is…Pack predicates test fixed id sets, and the for… helpers look entries
 * up by id or index.
 */
using UnityEngine;

public class UIItemIconFactory : MonoInstance<UIItemIconFactory>
{
	public TextureIDEntry[] textureIDEntrys;
	public string[] spriteNames;
	
	void Awake()
	{
	    base.Awake();
		// Ids are used as array indices, so every entry id must be between 0 and 1023.
		spriteNames = new string[1024];
		
		for (int i = 0; i < textureIDEntrys.Length; i++)
		{
			spriteNames[textureIDEntrys[i].id] = textureIDEntrys[i].spriteName;
			
			// Categories are tried in order, so an id gets the first matching pack: item 1500/150,
			// flower 500/10, food 500/10, furniture 500/1. Ids outside every category keep their
			// inspector values.
			if(isItemPack(textureIDEntrys[i].id)){
				textureIDEntrys[i].Prices = 1500;
				textureIDEntrys[i].count = 150;
			}else if(isFlowerPack(textureIDEntrys[i].id)){
				textureIDEntrys[i].Prices = 500;
				textureIDEntrys[i].count = 10;
			}else if(isFoodPack(textureIDEntrys[i].id)){
				textureIDEntrys[i].Prices = 500;
				textureIDEntrys[i].count = 10;
			}else if(isFurnaturePack(textureIDEntrys[i].id)){
				textureIDEntrys[i].Prices = 500;
				textureIDEntrys[i].count = 1;
			}
		}
	}
	
	public bool isItemPack(int itemID){
		
		
		if((itemID >= 58 && itemID <= 157) || (itemID == 1) || (itemID == 12) || (itemID == 5) || (itemID == 4) 
			|| (itemID == 6) || (itemID == 16) || (itemID == 33) || (itemID == 44) 
				|| (itemID == 45) || (itemID == 33) ||(itemID == 36))
		{
			
			// Ids in the range that are flowers or furniture are excluded: 58 falls to the flower
			// pack and 84 to furniture, while 100 stays an item pack.
			if(isFlowerPack(itemID)){
				return false;
			}
			
			if(isFurnaturePack(itemID)){
				return false;
			}
			
		    return true;	
		}else{
			return false;
		}
	}
	
	public bool isFlowerPack(int itemID){
		if(itemID == 42 || itemID == 8 || itemID == 41 || itemID == 26 || itemID == 25 
			|| itemID == 58 || itemID == 59 || itemID == 60 || itemID == 23 || itemID == 38
			|| itemID == 61 || itemID == 63 || itemID == 24 || itemID == 39 || itemID == 65
			|| itemID == 68 ||itemID == 70 || itemID == 72 || itemID == 74 || itemID == 75
			|| itemID == 49 || itemID == 34 || itemID ==40 || itemID == 43 || itemID == 76
			|| itemID == 77 || itemID == 79){
			return true;
		}else{
		    return false;	
		}
	}
	
	public bool isToolPack(int itemID){
		if(itemID == Item.woodSword.id || itemID == Item.darkIronPickaxe.id){
			return true;
		}else{
		    return false;	
		}
	}
	
	public bool isFoodPack(int itemID){
		if(itemID == 290 || itemID == 282 || itemID == 284 || itemID == 320 || itemID == 321 
			|| itemID == 319 || itemID == 322 || itemID == 346 || itemID == 306 || itemID == 345
			|| itemID == 316){
			return true;
		}else{
		    return false;	
		}
	}
	
	public bool isFurnaturePack(int itemID){
		if(itemID == 9 || itemID == 244 || itemID == 186 || itemID == 187 || itemID == 188
			|| itemID == 245 || itemID == 11 || itemID == 239 || itemID == 189 || itemID == 190
			|| itemID == 247 || itemID == 84 || itemID == 241 || itemID == 92 || itemID == 67
			|| itemID == 107){
			return true;
		}else{
		    return false;	
		}
	}
	
	public int forIndexById(int id){
	    for (int i = 0; i < textureIDEntrys.Length; i++)
		{	
		    if(textureIDEntrys[i].id == id){
		      return i;
			}
		}
		
		return -1;
	}
	
	
	public int forPriceByIndex(int index){
		return textureIDEntrys[index].Prices;
	}
	
	public int forPriceByid(int id){
		// An id missing from textureIDEntrys makes forIndexById return -1, and indexing with -1
		// throws IndexOutOfRangeException.
		return textureIDEntrys[forIndexById(id)].Prices;
	}
	
}
