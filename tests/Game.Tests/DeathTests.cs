using UnityEngine;
using Xunit;

// Being hurt and dying: a monster's hit lowers the player's health; at zero the revive screen
// offers a gem revive for ten seconds; the third death, or the time running out, leaves only the
// menu button and the village-name box.
public class DeathTests : GameTest
{
	const string Dead = "GameUI/uiDead";
	World world;
	WorldInfo info;

	// Enters a new world of the world list, as the first life of this run.
	void Enter()
	{
		info = WorldInfoManager.CreateNewWorld();
		world = EnterWorld(info.id, 0, 5);
		SendHagsAway();
		EntityPlayer.DeadNumber = 0;
	}

	// A monster's hit, as its magic does when it lands on the player.
	void Hurt(float damage)
	{
		world.player.OnDamage(DamageType.Entity, damage);
		Run("frames 2");
	}

	static bool Active(string path)
	{
		GameObject go = EngineHost.Find(path);
		return go != null && go.activeInHierarchy;
	}

	static string Sprite(string path)
	{
		return EngineHost.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void AHitHurtsAndAtZeroTheGemReviveRestoresThePlayerForItsPrice()
	{
		Enter();
		EntityLiving hag = AnimalCreator.instance.Create(new AnimalCreateRequest(AnimalType.hag, world.player.pos + new Vector3(0, 0, 8), Quaternion.identity, 8, 0));
		Assert.False(Active(Dead));
		Hurt(hag.damage);
		Assert.Equal(world.player.maxHealth - hag.damage, world.player.GetHealth());

		Hurt(world.player.maxHealth);
		Assert.True(world.player.IsDead);
		Assert.True(Active(Dead));
		Assert.False(Active("GameUI/uiPlaying"));
		Assert.Equal("REVICE", Sprite(Dead + "/Title"));
		Assert.Equal("x2", EngineHost.Find(Dead + "/BaoshiToRevive/DiamondsNumber").GetComponent<UILabel>().text);
		Assert.False(Active(Dead + "/BtMenu"));
		Assert.False(Active(Dead + "/CityName"));

		GlobalData.gems = 5;
		Run("click " + Dead + "/BaoshiToRevive");
		Assert.Equal(3, GlobalData.gems);
		Assert.True(world.player.IsFullHealth);
		Assert.False(Active(Dead));
		Assert.True(Active("GameUI/uiPlaying"));
		Assert.Equal("3", EngineHost.Find("GameUI/uiPlaying/money/txtGems").GetComponent<UILabel>().text);

		// The second revive costs four gems and offers no video.
		Hurt(100);
		Assert.Equal("x4", EngineHost.Find(Dead + "/BaoshiToRevive/DiamondsNumber").GetComponent<UILabel>().text);
		Assert.False(Active(Dead + "/VideoToRevive"));
	}

	[Fact]
	public void WithoutGemsOrAVideoTheReviveIsRefused()
	{
		Enter();
		GlobalData.gems = 1;
		Hurt(100);
		Run("click " + Dead + "/BaoshiToRevive", "click " + Dead + "/VideoToRevive", "wait 2");
		Assert.Equal(1, GlobalData.gems);
		Assert.True(world.player.IsDead);
		Assert.True(Active(Dead));
	}

	[Fact]
	public void TheThirdDeathLeavesTheMenuAndTheVillageNameWhichIsSaved()
	{
		Enter();
		// Two deaths earlier in this run, in another visit of the world.
		EntityPlayer.DeadNumber = 2;
		// A name kept in the world list without its saved village name stays until one is typed.
		info.name.Length = 0;
		info.name.Append("Old Mill");
		Hurt(100);
		Assert.Equal("Old Mill", WorldInfoManager.GetCurWorldInfo(info.id).name.ToString());
		Assert.Equal("die", Sprite(Dead + "/Title"));
		Assert.False(Active(Dead + "/BaoshiToRevive"));
		Assert.False(Active(Dead + "/TimeDownUI"));
		Assert.True(Active(Dead + "/BtMenu"));
		Assert.True(Active(Dead + "/CityName"));
		// The ad of the last death shows once.
		Assert.Single(log, line => line.StartsWith("RiseSdk: ShowAd custom"));

		Run("type " + Dead + "/CityName/uiInputByDead Castle Rock");
		Assert.Equal("Castle Rock", WorldInfoManager.GetCurWorldInfo(info.id).name.ToString());
		Assert.Equal("Castle Rock", PlayerPrefs.GetString("VILLAGE_G" + info.id, ""));
		Run("click " + Dead + "/BtMenu", "frames 120");
		Assert.NotNull(EngineHost.Find("MainUI"));
	}

	[Fact]
	public void WhenTheTenSecondsRunOutOnlyTheMenuIsLeft()
	{
		Enter();
		Hurt(100);
		Run("wait 5");
		Assert.InRange(EngineHost.Find(Dead + "/TimeDownUI/TimeSlider").GetComponent<UISlider>().value, 0.4f, 0.6f);
		Assert.False(Active(Dead + "/BtMenu"));
		Run("wait 6");
		Assert.True(Active(Dead + "/BtMenu"));
		Assert.True(Active(Dead + "/CityName"));
		Assert.False(Active(Dead + "/TimeDownUI"));
	}
}
