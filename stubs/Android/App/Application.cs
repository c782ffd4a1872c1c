// Stand-in for android.app.Application: the app's process-wide context. Application.Context is the one instance the
// host made; Application.SynchronizationContext posts to the UI thread's queue.
using System;
using System.Threading;
using Android.Content;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        public static Context Context => ActivityHost.Application;

        public static SynchronizationContext SynchronizationContext => Android.OS.Looper.MainLooper.SynchronizationContext;

        public virtual void OnCreate()
        {
        }
    }

    /// <summary>
    /// Has no properties in this stub, unlike Xamarin's ApplicationAttribute, which sets the label,
    /// icon, theme and more.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Theme { get; set; }

        public string Icon { get; set; }

        public string Name { get; set; }

        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }

        public Android.Views.SoftInput WindowSoftInputMode { get; set; }

        public Android.Content.PM.LaunchMode LaunchMode { get; set; }

        public bool NoHistory { get; set; }
    }
}
