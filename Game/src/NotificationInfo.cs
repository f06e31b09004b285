using System;
using UnityEngine;

/// <summary>
/// When the game is paused, a message of this notification, if there is one, is scheduled as a
/// local notification delaySeconds later.
/// </summary>
public abstract class NotificationInfo : MonoBehaviour {

	public float delaySeconds = 3600f;

	public abstract string GetLocalizedMessage();

	public void OnApplicationPause(bool _paused) {
		if (!_paused) {
			return;
		}
		string message = GetLocalizedMessage();
		if (message != null) {
			LocalNotification notification = new LocalNotification();
			notification.alertBody = message;
			notification.fireDate = DateTime.Now.AddSeconds(delaySeconds);
			NotificationServices.ScheduleLocalNotification(notification);
		}
	}
}
