// Stand-in for Unity's NotificationServices (the device's notifications are not rebuilt): a
// scheduled local notification prints its message.
namespace UnityEngine
{
    public static class NotificationServices
    {
        public static void ScheduleLocalNotification(LocalNotification notification)
        {
            Debug.Log("local notification at " + notification.fireDate.ToString("HH:mm") + ": " + notification.alertBody);
        }
    }
}
