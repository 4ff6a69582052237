// Stand-in for the FYFY PointerManager plugin: the game imports its namespace and uses nothing
// from it, so one internal type makes the namespace exist.
namespace FYFY_plugins.PointerManager
{
	internal static class PointerManagerNamespace
	{
	}
}
