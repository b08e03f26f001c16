// Stand-in for Prime31's Android local notifications (a device service): keeps the list of
// scheduled notifications, which cancel removes; nothing is shown.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;
        public string title, subtitle, tickerText, smallIcon, largeIcon;
        public int requestCode, cancelsNotificationId, color;

        public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
        {
            this.secondsFromNow = secondsFromNow;
            this.title = title;
            this.subtitle = subtitle;
            this.tickerText = tickerText;
        }
    }

    public static class EtceteraAndroid
    {
        static readonly List<AndroidNotificationConfiguration> scheduled = new List<AndroidNotificationConfiguration>();

        static EtceteraAndroid() { EngineLoop.Resetting += scheduled.Clear; }

        // what the device holds now (a copy of each notification as it was scheduled)
        public static IReadOnlyList<AndroidNotificationConfiguration> Scheduled { get { return scheduled; } }

        public static int scheduleNotification(AndroidNotificationConfiguration configuration)
        {
            scheduled.RemoveAll(n => n.requestCode == configuration.cancelsNotificationId);
            // Unlike the plug-in, which hands the notification to Android, this stub only keeps
            // the copy in memory and logs it.
            scheduled.Add(Copy(configuration));
            Debug.Log("[Prime31] notification " + configuration.requestCode + " in " + configuration.secondsFromNow + " s: " + configuration.subtitle);
            return configuration.requestCode;
        }

        public static void cancelNotification(int notificationId) { scheduled.RemoveAll(n => n.requestCode == notificationId); }

        public static void cancelAllNotifications() { scheduled.Clear(); }

        static AndroidNotificationConfiguration Copy(AndroidNotificationConfiguration c)
        {
            return new AndroidNotificationConfiguration(c.secondsFromNow, c.title, c.subtitle, c.tickerText)
            {
                smallIcon = c.smallIcon, largeIcon = c.largeIcon, requestCode = c.requestCode,
                cancelsNotificationId = c.cancelsNotificationId, color = c.color
            };
        }
    }
}
