// Stand-in for android.content.Intent: what to start (a component type, or an action with data such as a URL) and
// the extras passed along.
using System;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ClearTask = 0x00008000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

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

        /// <summary>
        /// The context is ignored and only the type is kept; Android builds the component from the
        /// context's package and the class.
        /// </summary>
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

        private Bundle ExtrasForWrite => _extras ?? (_extras = new Bundle());

        /// <summary>
        /// Unlike Android, whose setData also clears any type set before, the type stays as it was.
        /// </summary>
        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        /// <summary>
        /// Unlike Android, whose setType also clears any data set before, the data stays as it was.
        /// </summary>
        public Intent SetType(string type)
        {
            Type = type;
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

        public Intent PutExtra(string name, string value) => PutExtraValue(name, value);

        // As the Bundle's Put methods for these types do: the value as it is, under the name.
        private Intent PutExtraValue(string name, object value)
        {
            ExtrasForWrite.PutRaw(name, value);
            return this;
        }

        public string GetStringExtra(string name) => _extras?.GetString(name);

        public override string ToString()
        {
            var what = ComponentType != null ? ComponentType.FullName : Action;
            return Data != null ? what + " " + Data : what;
        }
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

        public string Label { get; set; }
    }
}
