// Stand-in for the mobile notifications package (Unity.Notifications.Android): local
// notifications the device shows at their fire time (recorded then), until cancelled.
using System;
using System.Collections.Generic;

namespace Unity.Notifications.Android
{
    public struct AndroidNotification
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime FireTime { get; set; }
    }

    public static class AndroidNotificationCenter
    {
        static readonly List<Action> scheduled = new List<Action>();

        public static int SendNotification(AndroidNotification notification, string channelId)
        {
            float delay = (float)Math.Max(0, (notification.FireTime - DateTime.Now).TotalSeconds);
            Action cancel = null;
            cancel = UnityEngine.EngineLoop.Later(() =>
            {
                scheduled.Remove(cancel);
                UnityEngine.EngineLoop.Record("notification shown: " + notification.Title + " / " + notification.Text);
            }, delay);
            scheduled.Add(cancel);
            // The real SendNotification returns the notification's id. This returns the count of
            // pending notifications, so the same value comes back again after a cancel or a show.
            return scheduled.Count;
        }

        public static void CancelAllNotifications()
        {
            foreach (var cancel in scheduled)
                cancel();
            scheduled.Clear();
        }
    }
}
