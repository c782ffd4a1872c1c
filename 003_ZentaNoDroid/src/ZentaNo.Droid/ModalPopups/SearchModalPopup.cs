/*
 * Shows a full-width search bar dialog pinned to the top of the screen, leaves the rest of the
 * screen touchable, and opens the soft keyboard when shown. Only the Context-only constructor runs
 * Init. The clear button empties the search text and closes the dialog.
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
using ZentaNo.Droid.Controls;
using Android.Views.InputMethods;

namespace ZentaNo.Droid.ModalPopups
{
    public class SearchModalPopup : Dialog
    {
        public SearchModalPopup(Context context) : this(context, Resource.Style.MvxCustomDialogStyle)
        {
            
            // Init is only reached from this constructor; the themed constructor yields a dialog
            // with no layout.
            Init(context);
            
        }
        
        public SearchModalPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        protected SearchModalPopup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected SearchModalPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected SearchModalPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        void Init(Context context)
        {
            int resourceId = Resource.Layout.SearchModal;
            SetContentView(resourceId);

            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            WindowManagerLayoutParams wmlp = Window.Attributes;
            wmlp.Width = Application.Context.Resources.DisplayMetrics.WidthPixels;
            wmlp.Gravity = GravityFlags.Top;
            // Assigning Flags outright replaces every existing window flag with NotTouchModal,
            // which passes touches outside the dialog to the windows behind it.
            wmlp.Flags = WindowManagerFlags.NotTouchModal;
            wmlp.Flags &= ~WindowManagerFlags.DimBehind;
            Window.Attributes = wmlp;


            var clearSearchButton = this.FindViewById<ImageView>(Resource.Id.ClearTextButton);

            var searchText = this.FindViewById<EditText>(Resource.Id.SearchEditText);

            // The text is cleared before dismissing, so the field is empty if the same dialog is
            // shown again.
            clearSearchButton.Click += (b, c) => {
                searchText.Text = "";
                Dismiss();
            };
        }

        /// <summary>
        /// The keyboard is requested after base.Show so the dialog window exists. ToggleSoftInput
        /// toggles, so with Forced it opens the keyboard when it is hidden.
        /// </summary>
        public override void Show()
        {
            base.Show();
            var imm = (InputMethodManager)Context.GetSystemService(Android.Content.Context.InputMethodService);
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
        }
    }
}
