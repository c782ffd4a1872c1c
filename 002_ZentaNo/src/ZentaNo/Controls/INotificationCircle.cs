/*
 * Pairs a settable notification count with a notification colour.
 */
using ZentaNo.Utils;

namespace ZentaNo.Controls
{
    public interface INotificationCircle
    {
        int NotificationCount { get; set; }
        Color NotificationColor { get; set; }
    }
}
