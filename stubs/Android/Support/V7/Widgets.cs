// Stand-in for the support library's AppCompat widgets: the framework widgets under their AppCompat names
// (AppCompatSpinner, AppCompatImageView, AppCompatEditText), PercentRelativeLayout and the custom tabs intent.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    public class AppCompatSpinner : Spinner
    {
        public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context)
        {
        }

        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Support.Percent
{
    public class PercentRelativeLayout : RelativeLayout
    {
        public PercentRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.CustomTabs
{
    // Opening a page in a custom tab is starting the browser: the intent is recorded by the host as an external one.
    public class CustomTabsIntent : Java.Lang.Object
    {
        private CustomTabsIntent(Intent intent)
        {
            Intent = intent;
        }

        public Intent Intent { get; }

        public void LaunchUrl(Context context, Android.Net.Uri url)
        {
            var intent = new Intent(Intent) { Data = url };
            context.StartActivity(intent);
        }

        public class Builder : Java.Lang.Object
        {
            private int _toolbarColor;

            public Builder()
            {
            }

            public Builder SetToolbarColor(int color)
            {
                _toolbarColor = color;
                return this;
            }

            public CustomTabsIntent Build() => new CustomTabsIntent(new Intent(Intent.ActionView));
        }
    }
}
