/*
 * Builds the death screen's buttons, revive countdown and name input, then sets the drops of each
 * listed creature prefab. Death reads the creature prefabs from the managers' AnimalCreator, so it
 * has to run after those prefabs are built. Loot replaces a prefab's drop list with the id and
 * chance pairs passed as its arguments.
 */
using System.Collections.Generic;
using UnityEngine;

// The death screen (hidden until the player dies) and what the creatures drop when killed.
public static partial class Scenes
{
	static void Death(GameSceneController game, GameObject ui, GameObject managers)
	{
		DeadMgr dead = Child<DeadMgr>(ui, "uiDead", false);
		GameObject go = dead.gameObject;
		dead.Title = Child<UISprite>(go, "Title", true);
		// WiredButton hooks ReviveByVideo on the death manager, while the menu button below
		// targets the game controller instead.
		dead.VideoToRevive = WiredButton(go, "VideoToRevive", "REVIVE BY VIDEO", dead, "ReviveByVideo").gameObject;
		dead.BaoshiToRevive = WiredButton(go, "BaoshiToRevive", "REVIVE", dead, "ReviveByGem").gameObject;
		Child<UISprite>(dead.BaoshiToRevive, "imgGem", true).spriteName = "zuanshi";
		dead.DiamondsNumber = Child<UILabel>(dead.BaoshiToRevive, "DiamondsNumber", true);
		dead.TimeDownUI = new GameObject("TimeDownUI");
		dead.TimeDownUI.transform.parent = go.transform;
		dead.TimeSlider = Child<UISlider>(dead.TimeDownUI, "TimeSlider", true);
		dead.BtMenu = WiredButton(go, "BtMenu", "MENU", game, "BackToTitle").gameObject;
		dead.CityName = new GameObject("CityName");
		dead.CityName.transform.parent = go.transform;
		dead.uiInputByDead = Child<UIInput>(dead.CityName, "uiInputByDead", true);
		// The input's label is a UILabel added to the input's own object.
		dead.uiInputByDead.label = dead.uiInputByDead.gameObject.AddComponent<UILabel>();
		game.deadMgr = dead;

		GameObject[] creatures = managers.GetComponent<AnimalCreator>().prefabListFacade.prefabs;
		Loot(creatures, AnimalType.hen, 284, 100);
		// The horse lists item 284 twice: one entry at 100 and a second at 50.
		Loot(creatures, AnimalType.horse, 284, 100, 284, 50);
		Loot(creatures, AnimalType.hag, 265, 50);
		Loot(creatures, AnimalType.snowman, 20, 100);
		Loot(creatures, AnimalType.dragon, 286, 100);
	}

	// The loot of a creature kind: pairs of an item id and its chance in percent.
	static void Loot(GameObject[] creatures, AnimalType type, params int[] drops)
	{
		// The prefab array is indexed by the enum value, so the array's order must follow
		// AnimalType.
		EntityLiving entity = creatures[(int)type].GetComponent<EntityLiving>();
		// A fresh list, so any drops already set on the prefab are discarded.
		entity.dropoutItems = new List<DropoutUnion>();
		// Steps by two over id and chance pairs: (284, 100, 284, 50) makes two entries, and an odd
		// count throws at drops[i + 1].
		for (int i = 0; i < drops.Length; i += 2)
		{
			entity.dropoutItems.Add(new DropoutUnion(drops[i], drops[i + 1]));
		}
	}
}
