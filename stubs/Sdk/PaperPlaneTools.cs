// Stand-in for PaperPlaneTools' Alert, the dialog type that the game's IAlertPlatformAdapter
// interface names.
namespace PaperPlaneTools
{
	public class Alert
	{
	}
}
