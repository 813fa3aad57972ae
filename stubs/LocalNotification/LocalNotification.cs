// Stand-in for the LocalNotification plugin. SendNotification schedules nothing on a device: it
// records the id, delay, title and message in Scheduled and prints them; CancelNotification removes
// the entries with that id.
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
	public enum NotificationExecuteMode
	{
		Exact
	}

	public static List<(int Id, long DelaySeconds, string Title, string Message)> Scheduled = new List<(int, long, string, string)>();

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
	{
		Scheduled.Add((id, delay, title, message));
		Debug.Log("[Notification] #" + id + " in " + delay + " s: " + title + " - " + message);
	}

	public static void CancelNotification(int id)
	{
		Scheduled.RemoveAll(n => n.Id == id);
		Debug.Log("[Notification] #" + id + " cancelled");
	}
}
