/*
 * Builds a closable dialog showing a header, body text and an optional image, all passed in at
 * construction. The two public constructors with text fill the fields and pick the setup. The
 * first runs Init on the plain layout. The second runs InitWithText on a layout whose main button
 * shows caller text. The other constructors only pass through to Dialog and build no content. Both
 * setup methods copy the stored values into views, scale the header padding to the screen density,
 * and make the close icon and main button dismiss the dialog.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using System;

namespace ZentaNo.Droid.ModalPopups
{
    public class GenericModalPopup : Dialog
    {
        /// <summary>
        /// These fields are set by the public constructors before setup reads them.
        /// _closeButtonText is read only by InitWithText.
        /// </summary>
        private string _headerText;
        private string _bodyText;
        private int _bodyImage;
        private int _minHeight;
        private string _closeButtonText;
        
        /// <summary>
        /// A bodyImage of -1 means no image. minHeight is the body's minimum height in pixels, 200
        /// by default.
        /// </summary>
        public GenericModalPopup(Context context, string headerText, string bodyText, int bodyImage = -1, int minHeight = 200)
            : this(context, Resource.Style.GenericDialogAlert)
        {
            _headerText = headerText;
            _bodyText = bodyText;
            _bodyImage = bodyImage;
            _minHeight = minHeight;
            Init();
        }

        public GenericModalPopup(Context context, string headerText, string bodyText, string closeButtonText, int bodyImage = -1, int minHeight = 200)
            : this(context, Resource.Style.GenericDialogAlert)
        {
            _headerText = headerText;
            _bodyText = bodyText;
            _bodyImage = bodyImage;
            _minHeight = minHeight;
            _closeButtonText = closeButtonText;
            InitWithText();
        }

        /// <summary>
        /// Uses the CoolDialogAlert style instead of GenericDialogAlert and sets up no content, so
        /// the caller must supply the layout.
        /// </summary>
        public GenericModalPopup(Context context) : this(context, Resource.Style.CoolDialogAlert)
        {
        }

        public GenericModalPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        protected GenericModalPopup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected GenericModalPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected GenericModalPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        void Init()
        {
            SetContentView(Resource.Layout.GenericModelLayout);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            // Only this setup centres the window; InitWithText leaves the gravity to the style.
            Window.SetGravity(GravityFlags.Center);

            TextView header = FindViewById<TextView>(Resource.Id.header_title);
            header.Text = _headerText;

            TextView bodyText = FindViewById<TextView>(Resource.Id.body1);
            bodyText.Text = _bodyText;
            bodyText.SetMinimumHeight(_minHeight);

            // When an image is shown, the body's minimum height is reset to 100 and the caller's
            // value is replaced. For example, minHeight 200 with an image yields 100. With no
            // image, the image view keeps whatever the layout gives it.
            if (_bodyImage != -1)
            {
                ImageView bodyImage = FindViewById<ImageView>(Resource.Id.imageview);
                bodyImage.SetImageResource(this._bodyImage);
                bodyImage.SetPadding(0, 0, 0, 30);
                bodyText.SetMinimumHeight(100);
            }

            ImageView closeImage = FindViewById<ImageView>(Resource.Id.closeImageButton);
            // The icon and the button both close the dialog and do nothing else.
            closeImage.Click += (b, c) =>
            {
                Dismiss();
            };

            Button closeButton = FindViewById<Button>(Resource.Id.defaultButton);
            closeButton.Click += (b, c) =>
            {
                Dismiss();
            };

            // This is 15 dip in pixels for the current density, truncated to int. At density 3.0
            // the header gets 45 pixels of padding on its left and right.
            var sizeNowInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip,
                15f,
                Application.Context.Resources.DisplayMetrics);

            FindViewById<RelativeLayout>(Resource.Id.header).SetPadding(sizeNowInPixels, 0, sizeNowInPixels, 0);
        }


        void InitWithText()
        {
            // The steps match Init except for the layout, the missing window gravity and the
            // caller text on the main button.
            SetContentView(Resource.Layout.GenericModelLayoutWithText);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            TextView header = FindViewById<TextView>(Resource.Id.header_title);
            header.Text = _headerText;

            TextView bodyText = FindViewById<TextView>(Resource.Id.body1);
            bodyText.Text = _bodyText;
            bodyText.SetMinimumHeight(_minHeight);

            if (_bodyImage != -1)
            {
                ImageView bodyImage = FindViewById<ImageView>(Resource.Id.imageview);
                bodyImage.SetImageResource(this._bodyImage);
                bodyImage.SetPadding(0, 0, 0, 30);
                bodyText.SetMinimumHeight(100);
            }

            ImageView closeImage = FindViewById<ImageView>(Resource.Id.closeImageButton);
            closeImage.Click += (b, c) =>
            {
                Dismiss();
            };

            Button closeButton = FindViewById<Button>(Resource.Id.defaultButton);
            // Only this layout's main button receives caller text.
            closeButton.Text = _closeButtonText;
            closeButton.Click += (b, c) =>
            {
                Dismiss();
            };

            var sizeNowInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip,
                15f,
                Application.Context.Resources.DisplayMetrics);

            FindViewById<RelativeLayout>(Resource.Id.header).SetPadding(sizeNowInPixels, 0, sizeNowInPixels, 0);
        }

    }
}
