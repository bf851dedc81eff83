using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named notifications: each observer is a GameObject with a callback per name. A destroyed
/// observer hears nothing more.
/// </summary>
public class NotificationServer
{
	public static NotificationServer instance = new NotificationServer();

	private class Observer
	{
		public GameObject gameObject;
		public string notificationName;
		public Action<object> callback;
	}

	private List<Observer> observers = new List<Observer>();

	public void addObserver(GameObject observer, string notificationName, Action<object> callback)
	{
		observers.Add(new Observer { gameObject = observer, notificationName = notificationName, callback = callback });
	}

	public void addObserver(GameObject observer, string notificationName, Action callback)
	{
		addObserver(observer, notificationName, (note) => { callback(); });
	}

	public void removeObserver(GameObject observer, string notificationName)
	{
		observers.RemoveAll((o) => o.gameObject == observer && o.notificationName == notificationName);
	}

	/// <summary>
	/// Calls on a copy of the list, so a callback may add or remove observers.
	/// </summary>
	public void postNotification(string notificationName, object note = null)
	{
		observers.RemoveAll((o) => !o.gameObject);
		foreach (Observer o in observers.ToArray())
		{
			if (o.notificationName == notificationName && o.gameObject)
			{
				o.callback(note);
			}
		}
	}
}
