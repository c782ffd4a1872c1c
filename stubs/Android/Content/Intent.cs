// Stand-in for android.content.Intent: what to start (a component type, or an action with data such as a URL) and
// the extras passed along.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        MultipleTask = 0x08000000,
        ClearTop = 0x04000000,
        ForwardResult = 0x02000000,
        PreviousIsTop = 0x01000000,
        ExcludeFromRecents = 0x00800000,
        BroughtToFront = 0x00400000,
        ResetTaskIfNeeded = 0x00200000,
        LaunchedFromHistory = 0x00100000,
        ClearWhenTaskReset = 0x00080000,
        NewDocument = 0x00080000,
        NoUserAction = 0x00040000,
        ReorderToFront = 0x00020000,
        NoAnimation = 0x00010000,
        ClearTask = 0x00008000,
        TaskOnHome = 0x00004000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        private Bundle _extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Type = other.Type;
            ComponentType = other.ComponentType;
            Flags = other.Flags;
            if (other._extras != null)
                _extras = new Bundle(other._extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        public string Type { get; set; }

        // The activity class this intent names; null for an implicit intent (an action for another app).
        public Type ComponentType { get; set; }

        public ActivityFlags Flags { get; set; }

        public ICollection<string> Categories { get; } = new List<string>();

        public Bundle Extras => _extras == null ? null : new Bundle(_extras);

        private Bundle ExtrasForWrite => _extras ?? (_extras = new Bundle());

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetClass(Context packageContext, Type type)
        {
            ComponentType = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public bool HasExtra(string name) => _extras != null && _extras.ContainsKey(name);

        public Intent PutExtra(string name, string value) => PutExtraValue(name, value);

        public Intent PutExtra(string name, string[] value) => PutExtraValue(name, value);

        public Intent PutExtra(string name, int value) => PutExtraValue(name, value);

        public Intent PutExtra(string name, long value) => PutExtraValue(name, value);

        public Intent PutExtra(string name, bool value) => PutExtraValue(name, value);

        public Intent PutExtra(string name, double value) => PutExtraValue(name, value);

        public Intent PutExtra(string name, Bundle value) => PutExtraValue(name, value);

        // As the Bundle's Put methods for these types do: the value as it is, under the name.
        private Intent PutExtraValue(string name, object value)
        {
            ExtrasForWrite.PutRaw(name, value);
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            ExtrasForWrite.PutAll(extras);
            return this;
        }

        public string GetStringExtra(string name) => _extras?.GetString(name);

        public string[] GetStringArrayExtra(string name) => _extras?.GetStringArray(name);

        public int GetIntExtra(string name, int defaultValue) => _extras == null ? defaultValue : _extras.GetInt(name, defaultValue);

        public long GetLongExtra(string name, long defaultValue) => _extras == null ? defaultValue : _extras.GetLong(name, defaultValue);

        public bool GetBooleanExtra(string name, bool defaultValue) => _extras == null ? defaultValue : _extras.GetBoolean(name, defaultValue);

        public double GetDoubleExtra(string name, double defaultValue) => _extras == null ? defaultValue : _extras.GetDouble(name, defaultValue);

        public Bundle GetBundleExtra(string name) => _extras?.GetBundle(name);

        public static Intent CreateChooser(Intent target, string title) => target;

        public override string ToString()
        {
            var what = ComponentType != null ? ComponentType.FullName : Action;
            return Data != null ? what + " " + Data : what;
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            _actions.Add(action);
        }

        public void AddAction(string action) => _actions.Add(action);

        public bool HasAction(string action) => _actions.Contains(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }

        public bool Exported { get; set; }

        public string Label { get; set; }

        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }

        public string[] Categories { get; set; }

        public string DataScheme { get; set; }

        public string DataHost { get; set; }

        public int Priority { get; set; }
    }
}
