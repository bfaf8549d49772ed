/*
 * Digests a fed item over ticks for a TamedEntity: each UpdateTick adds the item's digestSpeed to
 * feedPercentage, and on reaching 100 one unit is consumed, favorability rises by
 * summoningFavorInc capped at the entity's maximum, and the item clears when the count reaches
 * zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class FeedController
{
	public List<int> feedItemList;
	
	public int currentFeedItem;
	public int currentFeedCount;
	public int feedPercentage;
	
	private TamedEntity feedingEntity;
	
	private const int MAX_PERCENTAGE = 100;
	
	public FeedController (TamedEntity entity, List<int> itemList)
	{
		feedingEntity = entity;
		feedItemList = itemList;
		// -1 means nothing is being fed, and feedPercentage then stays 0.
		currentFeedItem = -1;
	}
	
	public void UpdateTick()
	{
		if (currentFeedItem < 0)
		{
			feedPercentage = 0;
		}
		else
		{
			ItemCommonProperty _itemProperty = Item.GetItemProperty(currentFeedItem);
			
			feedPercentage += _itemProperty.digestSpeed;
			
			if (feedPercentage >= MAX_PERCENTAGE)
			{
				feedPercentage = 0;
				currentFeedCount--;
				
				feedingEntity.summoningFavorability += _itemProperty.summoningFavorInc;
				if (feedingEntity.summoningFavorability > feedingEntity.maxSummoningFavorability)
				{
					feedingEntity.summoningFavorability = feedingEntity.maxSummoningFavorability;
				}
				if (currentFeedCount == 0)
				{
					currentFeedItem = -1;
				}
			}
		}
	}
}
