/*
 * Shows a loading dialog with a fixed message and an animated GIF read from the app's assets. Both
 * public constructors run Init at once, which inflates the layout, clears the window background,
 * sets the message text and loads the GIF bytes into the view. Show and Dismiss start and stop the
 * animation around the base calls, and the back key is ignored. The asset is opened through the
 * current top activity resolved from MvvmCross, so such an activity must exist when the dialog is
 * built.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Felipecsl.GifImageViewLibrary;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.ModalPopups
{
    public class PrirodexLoaderDialog : Dialog
    {
        /// <summary>
        /// Resolved again on every access rather than cached, so it reflects whichever activity is
        /// on top at that moment.
        /// </summary>
        protected Activity TopActivity => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        PrirodexTextView _fetchingDataTitle;
        RelativeLayout _outerLayout;
        GifImageView _prirodexLoader;

        /// <summary>
        /// Cached on first access; these return nothing useful until SetContentView in Init has
        /// run.
        /// </summary>
        protected PrirodexTextView FetchingDataTitle => _fetchingDataTitle ?? (_fetchingDataTitle = FindViewById<PrirodexTextView>(Resource.Id.fetchingDataTitle));
        protected RelativeLayout OuterLayout => _outerLayout ?? (_outerLayout = FindViewById<RelativeLayout>(Resource.Id.outerLayout));
        protected GifImageView PrirodexLoader => _prirodexLoader ?? (_prirodexLoader = FindViewById<GifImageView>(Resource.Id.prirodexLoader));

        public PrirodexLoaderDialog(Context context) : this(context, Resource.Style.TopUpPopupTheme)
        {
        }

        public PrirodexLoaderDialog(Context context, int themeResId) : base(context, themeResId)
        {
            Init();
        }

        protected PrirodexLoaderDialog(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected PrirodexLoaderDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected PrirodexLoaderDialog(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        private void Init()
        {
            // The layout must be set first because the following lines read views from it.
            SetContentView(Resource.Layout.customer_modal_loading);
            Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
            FetchingDataTitle.Text = "Please be patient while we fetch your info...";
            SetGifImage();
        }

        private void SetGifImage()
        {
            // Copies the whole asset into memory because SetBytes takes a byte array; both streams
            // are disposed by the using blocks before the bytes are handed over.
            byte[] bytes = null;
            using (var stream = TopActivity.Assets.Open("prirodex_no_text_loader.gif"))
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    bytes = ms.ToArray();
                }
            }

            PrirodexLoader.SetBytes(bytes);
        }

        public override void Show()
        {
            // Starts the animation before the base call shows the window.
            PrirodexLoader.StartAnimation();
            base.Show();
        }

        public override void Dismiss()
        {
            // Stops the animation before the base call closes the window.
            PrirodexLoader.StopAnimation();
            base.Dismiss();
        }

        /// <summary>
        /// Left empty so the back key does not close the dialog; closing is left to code that calls
        /// Dismiss.
        /// </summary>
        public override void OnBackPressed()
        {

        }
    }
}
