using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Guarda los observadores bajo el nombre de cada notificacion y les llama el metodo de ese nombre.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>> ();

	public static NotificationCenter DefaultCenter ()
	{
		if (defaultCenter == null) {
			defaultCenter = new NotificationCenter ();
		}
		return defaultCenter;
	}

	public void AddObserver (Component observer, string name)
	{
		if (!notifications.ContainsKey (name)) {
			notifications [name] = new List<Component> ();
		}
		notifications [name].Add (observer);
	}

	public void PostNotification (Component aSender, string aName)
	{
		PostNotification (new Notification (aSender, aName));
	}

	public void PostNotification (Notification aNotification)
	{
		if (!notifications.ContainsKey (aNotification.name)) {
			return;
		}
		List<Component> observers = notifications [aNotification.name];
		//los observadores de una escena que ya se cerro se quitan
		observers.RemoveAll (observer => observer == null);
		foreach (Component observer in observers.ToArray ()) {
			observer.SendMessage (aNotification.name, aNotification);
		}
	}
}
