using System;
using System.Collections.Generic;
using Carbon.Logger;

namespace Carbon.App
{
	/// <summary>
	/// Process-wide notifications. Observers subscribe with a handler that takes the posted
	/// argument; Notify calls them on the posting thread, so a UI handler marshals itself.
	/// </summary>
	public static class NotificationCenter
	{
		public enum Notification
		{
			/// <summary> The program must end (licence lock, forced logout). </summary>
			AppShutdown
		}

		private static readonly Dictionary<Notification, List<Action<object>>> observers = new Dictionary<Notification, List<Action<object>>>();

		public static void Subscribe(Notification notification, Action<object> handler)
		{
			if (handler == null)
			{
				return;
			}
			lock (observers)
			{
				List<Action<object>> handlers;
				if (!observers.TryGetValue(notification, out handlers))
				{
					handlers = new List<Action<object>>();
					observers.Add(notification, handlers);
				}
				if (!handlers.Contains(handler))
				{
					handlers.Add(handler);
				}
			}
		}

		public static void Unsubscribe(Notification notification, Action<object> handler)
		{
			lock (observers)
			{
				List<Action<object>> handlers;
				if (observers.TryGetValue(notification, out handlers))
				{
					handlers.Remove(handler);
				}
			}
		}

		/// <summary> Calls every observer of the notification; a failing observer does not stop the others. </summary>
		public static void Notify(Notification notification, object argument = null)
		{
			Action<object>[] handlers;
			lock (observers)
			{
				List<Action<object>> list;
				if (!observers.TryGetValue(notification, out list))
				{
					return;
				}
				handlers = list.ToArray();
			}
			foreach (var handler in handlers)
			{
				try
				{
					handler(argument);
				}
				catch (Exception ex)
				{
					ErrorLogging.GetInstance().WriteLogException("NotificationCenter.Notify", notification.ToString(), ex.Message);
				}
			}
		}
	}
}
