// Stand-in for Xamarin.Mac's Foundation.NSNotificationCenter: keeps its observers and calls them when a notification is posted.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Foundation
{
	public class NSNotificationCenter : NSObject
	{
		sealed class Observer : NSObject
		{
			public string Name;
			public NSObject Sender;
			public Action<NSNotification> Handler;
		}

		readonly List<Observer> observers = new List<Observer> ();

		public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter ();

		public NSObject AddObserver (NSString aName, Action<NSNotification> notify, NSObject fromObject)
		{
			var observer = new Observer { Name = aName, Sender = fromObject, Handler = notify };
			lock (observers)
				observers.Add (observer);
			return observer;
		}

		public NSObject AddObserver (NSString aName, Action<NSNotification> notify) => AddObserver (aName, notify, null);

		public void RemoveObserver (NSObject observer)
		{
			lock (observers)
				observers.Remove (observer as Observer);
		}

		public void PostNotification (NSNotification notification)
		{
			Observer[] matching;
			lock (observers)
				matching = observers.Where (o => (o.Name == null || o.Name == notification.Name) && (o.Sender == null || o.Sender == notification.Object)).ToArray ();
			foreach (var observer in matching)
				observer.Handler (notification);
		}
	}
}
