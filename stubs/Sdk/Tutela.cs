// Stand-in for the Tutela SDK's FailedToInitializeEventArgs, the event data type that the game's
// ITutelaSDK interface names.
using System;

namespace Tutela
{
	public class FailedToInitializeEventArgs : EventArgs
	{
	}
}
