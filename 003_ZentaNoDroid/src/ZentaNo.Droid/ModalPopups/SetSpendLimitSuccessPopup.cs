/*
 * Shows a data-bound dialog reporting that a spend limit was set, with a close button and a close
 * icon that both dismiss it. The constructor taking a view model resolves the current top
 * activity, builds an MvvmCross binding context around the view model, assigns the view model and
 * then runs Init. Init inflates the layout through that binding context, makes the window
 * background transparent, sets its width and pads the header. The other constructors only pass
 * through to the base Dialog and never call Init, leaving no content, size or handlers.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using System;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
    public class SetSpendLimitSuccessPopup : Dialog, IMvxBindingContextOwner
    {
        ImageView _closeImageButton;
        Button _closeButton;
        RelativeLayout _headerLayout;
        /// <summary>
        /// Each view is found on first access and cached; lookups before SetContentView in Init
        /// find nothing.
        /// </summary>
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.closeImageButton));
        protected Button CloseButton => _closeButton ?? (_closeButton = FindViewById<Button>(Resource.Id.closeButton));
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.headerLayout));

        private Context _context;

        public IMvxBindingContext BindingContext { get; set; }
        /// <summary>
        /// The order is required: BindingContext before ViewModel so the DataContext setter
        /// forwards the view model, BindingContext before Init so SetContentView can inflate
        /// through it, and _context before Init, which reads its DisplayMetrics.
        /// </summary>
        public SetSpendLimitSuccessPopup(Context context, SetSpendLimitSuccessViewModel viewModel) : this(context, Resource.Style.TopUpPopupTheme)
        {
            var currentActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, currentActivity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;
            Init();
        }

        public SetSpendLimitSuccessPopup(Context context) : this(context, Resource.Style.TopUpPopupTheme)
        {
        }

        public SetSpendLimitSuccessPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        protected SetSpendLimitSuccessPopup(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected SetSpendLimitSuccessPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected SetSpendLimitSuccessPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        private void Init()
        {
            SetContentView(Resource.Layout.customer_modal_set_spend_limit_success);
            Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));

            // Converts 720 dp to pixels for the current density; at a density of 3.0 this gives
            // 2160.
            var widthInDp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);
            // The changed attributes are assigned back so the window applies the new width.
            WindowManagerLayoutParams lp = Window.Attributes;
            lp.Width = widthInDp;
            Window.Attributes = lp;

            CloseButton.Click += (s, e) =>
            {
                Dismiss();
            };

            CloseImageButton.Click += (s, e) =>
            {
                Dismiss();
            };

            // Uses the application context's metrics rather than _context, and pads only the
            // header's left and right sides.
            var horizontalPaddingInDp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(horizontalPaddingInDp, 0, horizontalPaddingInDp, 0);
        }

        SetSpendLimitSuccessViewModel _dataContext;
        /// <summary>
        /// Stores the view model and, when BindingContext exists, hands it on so bound views
        /// update; before that only the field changes.
        /// </summary>
        new public SetSpendLimitSuccessViewModel DataContext
        {
            get
            {
                return _dataContext;
            }
            set
            {
                _dataContext = value;
                if (BindingContext != null)
                {
                    BindingContext.DataContext = value;
                }
            }
        }

        /// <summary>
        /// Inflating through BindingInflate attaches layout-declared bindings to the binding
        /// context, which therefore must be set before this call.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }

        /// <summary>
        /// Alias for DataContext, so both names read and write the same value.
        /// </summary>
        public SetSpendLimitSuccessViewModel ViewModel
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
