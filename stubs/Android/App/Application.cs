// Stand-in for android.app.Application: the app's process-wide context. Application.Context is the one instance the
// host made; Application.SynchronizationContext posts to the UI thread's queue.
using System;
using System.Threading;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static Context Context => ActivityHost.Application;

        public static SynchronizationContext SynchronizationContext => Android.OS.Looper.MainLooper.SynchronizationContext;

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public virtual void OnLowMemory()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool Debuggable { get; set; }

        public bool AllowBackup { get; set; }

        public string Name { get; set; }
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

        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }

        public bool NoHistory { get; set; }

        public bool Exported { get; set; }

        public bool ExcludeFromRecents { get; set; }

        public bool HardwareAccelerated { get; set; }

        public Type ParentActivity { get; set; }

        public string TaskAffinity { get; set; }
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar()
        {
        }

        public string Title { get; set; }

        public bool IsShowing { get; private set; } = true;

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;

        public void Show() => IsShowing = true;

        public void Hide() => IsShowing = false;
    }
}

namespace Android.Content
{
    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }

        public string ClassName { get; }

        public string ShortClassName => ClassName;
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}
