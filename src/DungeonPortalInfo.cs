using System.Text;

/// <summary>
/// A portal entry that leads to a dungeon rather than to a built portal; it is always open.
/// </summary>
public class DungeonPortalInfo : PortalInfo
{
	public DungeonInfo dungeonInfo;

	public DungeonPortalInfo(StringBuilder name, DungeonInfo dungeonInfo) : base(name, new Vector3i(0, 0, 0), true)
	{
		this.dungeonInfo = dungeonInfo;
	}
}
