/*
 * Base contract for controls: a name, foreground and background colours, a notification circle,
 * and focus and change events.
 */
using System;
using ZentaNo.Utils;

namespace ZentaNo.Controls
{
    public interface IControl
    {
        string Name { get; set; }
        Color ForegroundColor { get; set; }
        Color BackgroundColor { get; set; }
        INotificationCircle Notification { get; set; }
        event EventHandler OnFocus;
        event EventHandler OnChanged;
    }
}
