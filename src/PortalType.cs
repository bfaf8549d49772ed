/// <summary>
/// Portal list kinds. NormalPortal is the name PortalController uses for Main.
/// </summary>
public enum PortalType
{
	Main = 0,
	NormalPortal = Main,
	Dungeon = 1
}
