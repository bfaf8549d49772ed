using System.Text;

/// <summary>
/// One entry of the world list. The name is a StringBuilder so a rename changes it in place for
/// every holder.
/// </summary>
public class WorldInfo
{
	public int id;
	public StringBuilder name;

	public WorldInfo(int id, string name)
	{
		this.id = id;
		this.name = new StringBuilder(name);
	}
}
