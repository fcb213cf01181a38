// Stand-in for the OneSignal 2.x push SDK: StartInit(...).HandleNotification*(...).EndInit() registers handlers; the host hands them a typed push with OneSignal.Deliver.
using System.Collections.Generic;
using UnityEngine;

public class OSNotificationPayload
{
	public string body;
	public Dictionary<string, object> additionalData;
}

public class OSNotification
{
	public OSNotificationPayload payload;
}

public class OSNotificationOpenedResult
{
}

public class OneSignal
{
	public delegate void NotificationReceived(OSNotification notification);
	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	static NotificationReceived received;
	static NotificationOpened opened;

	public class UnityBuilder
	{
		internal string appID;
		NotificationReceived receivedHandler;
		NotificationOpened openedHandler;

		public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
		{
			receivedHandler = inNotificationReceivedDelegate;
			return this;
		}

		public UnityBuilder HandleNotificationOpened(NotificationOpened inNotificationOpenedDelegate)
		{
			openedHandler = inNotificationOpenedDelegate;
			return this;
		}

		public void EndInit()
		{
			received = receivedHandler;
			opened = openedHandler;
			Debug.Log("OneSignal: initialized for app " + appID);
		}
	}

	public static UnityBuilder StartInit(string appID)
	{
		return new UnityBuilder { appID = appID };
	}

	// Host side: a push arrives while the app runs (received handler), and the user opens it (opened handler).
	public static void Deliver(string body, Dictionary<string, object> data)
	{
		OSNotification notification = new OSNotification
		{
			payload = new OSNotificationPayload { body = body, additionalData = data }
		};
		Debug.Log("OneSignal: notification \"" + body + "\"");
		if (received != null) received(notification);
		if (opened != null) opened(new OSNotificationOpenedResult());
	}
}
