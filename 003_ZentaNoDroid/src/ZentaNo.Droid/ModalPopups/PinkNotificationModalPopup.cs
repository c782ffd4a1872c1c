/*
 * Shows a full-width notification strip anchored to the bottom of the screen, with a body text and
 * an optional icon. Tapping it or tapping outside dismisses it. Only the constructor taking
 * bodyText calls Init, so dialogs from the other constructors have no content set.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ZentaNo.Droid.ModalPopups
{
    public class PinkNotificationModalPopup : Dialog
    {
        /// <summary>
        /// icon is a drawable resource id; the default -1 leaves the layout's own icon in place.
        /// </summary>
        public PinkNotificationModalPopup(Context context, string bodyText, int icon = -1) : this(context, Resource.Style.MvxCustomDialogStyle)
        {
            Init(context, bodyText, icon);
        }
        
        public PinkNotificationModalPopup(Context context) : base(context)
        {
        }

        public PinkNotificationModalPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        protected PinkNotificationModalPopup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected PinkNotificationModalPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected PinkNotificationModalPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        void Init(Context context, string bodyText, int icon = -1)
        {
            int resourceId = Resource.Layout.PinkNotificationModal;
            SetContentView(resourceId);

            // A transparent window background lets the layout's own shape show instead of the
            // dialog frame.
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            SetCanceledOnTouchOutside(true);

            // Width is the display's full pixel width. Clearing DimBehind leaves the screen behind
            // undimmed, and the attributes are assigned back so the window applies the changes.
            WindowManagerLayoutParams wmlp = Window.Attributes;
            wmlp.Width = Application.Context.Resources.DisplayMetrics.WidthPixels;
            wmlp.Gravity = GravityFlags.Bottom;
            wmlp.Flags &= ~WindowManagerFlags.DimBehind;
            Window.Attributes = wmlp;

            var mesageText = Window.FindViewById<TextView>(Resource.Id.NotificationTextView);
            mesageText.Text = bodyText;

            // Only a caller-supplied icon replaces the image.
            if (icon != -1)
            {
                var alertIcon = this.FindViewById<ImageView>(Resource.Id.NotificationIconImageView);
                alertIcon.SetImageResource(icon);
            }



            var root = this.FindViewById<RelativeLayout>(Resource.Id.NotificationRelativeLayout);
            // Tapping anywhere on the root layout closes the notification.
            root.Click += (b, c) => { base.Dismiss(); };
        }
    }
}
