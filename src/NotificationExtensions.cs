using System;
using System.Collections.Generic;

/// <summary>
/// Notifications by name: PostNotification calls, at once, every handler registered under that
/// name, in the order they were added, with the sender and the args.
/// </summary>
public static class NotificationExtensions
{
	static Dictionary<string, List<Action<object, object>>> table = new Dictionary<string, List<Action<object, object>>>();

	public static void AddObserver(this object obj, Action<object, object> handler, string notificationName)
	{
		List<Action<object, object>> list;
		if (!table.TryGetValue(notificationName, out list))
			table[notificationName] = list = new List<Action<object, object>>();
		list.Add(handler);
	}

	public static void RemoveObserver(this object obj, Action<object, object> handler, string notificationName)
	{
		List<Action<object, object>> list;
		if (table.TryGetValue(notificationName, out list))
			list.Remove(handler);
	}

	public static void PostNotification(this object sender, string notificationName, object args = null)
	{
		List<Action<object, object>> list;
		if (!table.TryGetValue(notificationName, out list))
			return;
		// A copy, so handlers may add or remove observers while this post runs.
		foreach (var handler in list.ToArray())
			handler(sender, args);
	}
}
