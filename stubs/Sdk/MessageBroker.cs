// Stand-in for the SDK message broker (MessageBroker): a static bus of named events without
// arguments. Only a test's own Raise sends one.
using System;
using System.Collections.Generic;

public static class MessageBroker
{
	static readonly Dictionary<string, Action> s_Listeners = new Dictionary<string, Action>();

	public static void AddEventListener(string eventName, Action listener)
	{
		Action current;
		s_Listeners.TryGetValue(eventName, out current);
		s_Listeners[eventName] = current + listener;
	}

	public static void RemoveEventListener(string eventName, Action listener)
	{
		Action current;
		s_Listeners.TryGetValue(eventName, out current);
		s_Listeners[eventName] = current - listener;
	}

	/// Calls every listener of the event; false when it has none.
	internal static bool Raise(string eventName)
	{
		Action listeners;
		s_Listeners.TryGetValue(eventName, out listeners);
		if (listeners == null) return false;
		listeners();
		return true;
	}

	internal static void Reset() { s_Listeners.Clear(); }
}
