// The Cyrivan and Cyrivan.Operate namespaces that the tool, mount and skill tabs import. None of
// their members is used by the game's scripts, so the namespaces are declared empty.
namespace Cyrivan.Operate
{
}
