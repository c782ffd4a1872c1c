/*
 * Shows a data-bound confirmation dialog for setting a spend limit. The constructor taking a view
 * model resolves the current top activity, builds an MvvmCross binding context around the view
 * model, stores it as the data context and then runs Init. Init inflates the layout through that
 * context, makes the background transparent, fixes the window width, binds the confirm button to
 * the view model's AcceptCommand and wires cancel, close icon and confirm to dismiss the dialog.
 * The other constructors skip Init and so set no content, bindings or handlers.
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
    public class SetSpendLimitConfirmPopup : Dialog, IMvxBindingContextOwner
    {
        ImageView _closeImageButton;
        Button _cancelButton, _confirmButton;
        RelativeLayout _headerLayout;
        /// <summary>
        /// Views are found on first access and cached; they are only usable after SetContentView in
        /// Init.
        /// </summary>
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.closeImageButton));
        protected Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.cancelButton));
        protected Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.confirmButton));
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.headerLayout));

        private Context _context;

        public IMvxBindingContext BindingContext { get; set; }
        /// <summary>
        /// BindingContext is created before ViewModel is assigned so the DataContext setter
        /// forwards the value, and before Init because SetContentView and the binding set both rely
        /// on it; _context is set before Init reads its DisplayMetrics.
        /// </summary>
        public SetSpendLimitConfirmPopup(Context context, SetSpendLimitConfirmViewModel viewModel) : this(context, Resource.Style.TopUpPopupTheme)
        {
            var currentActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, currentActivity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;
            Init();
        }

        public SetSpendLimitConfirmPopup(Context context) : this(context, Resource.Style.TopUpPopupTheme)
        {
        }

        public SetSpendLimitConfirmPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        protected SetSpendLimitConfirmPopup(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected SetSpendLimitConfirmPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected SetSpendLimitConfirmPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        private void Init()
        {
            SetContentView(Resource.Layout.customer_modal_set_spend_limit_confirm);
            Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));

            // Converts 720 dp to pixels; at a density of 1.5 this gives 1080.
            var widthInDp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);
            // The attributes are assigned back because the window only applies changed layout
            // parameters when they are set again.
            WindowManagerLayoutParams lp = Window.Attributes;
            lp.Width = widthInDp;
            Window.Attributes = lp;

            // The binding set can only be built after the layout is inflated, since ConfirmButton
            // is looked up from it; Apply is what makes the binding active.
            var set = this.CreateBindingSet<SetSpendLimitConfirmPopup, SetSpendLimitConfirmViewModel>();
            set.Bind(ConfirmButton).To(vm => vm.AcceptCommand);
            set.Apply();

            CancelButton.Click += (s, e) =>
            {
                Dismiss();
            };

            CloseImageButton.Click += (s, e) =>
            {
                Dismiss();
            };

            // Confirm also closes the dialog through this separate handler, independent of the
            // bound command.
            ConfirmButton.Click += (s, e) =>
            {
                Dismiss();
            };

            // 15 dp converted to pixels with the application context's metrics and applied to the
            // header's left and right sides only.
            var horizontalPaddingInDp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(horizontalPaddingInDp, 0, horizontalPaddingInDp, 0);

        }

        SetSpendLimitConfirmViewModel _dataContext;
        /// <summary>
        /// Keeps the field and the binding context in step; until BindingContext exists only the
        /// field is set.
        /// </summary>
        new public SetSpendLimitConfirmViewModel DataContext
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
        /// BindingInflate lets bindings declared in the layout attach to the binding context, so
        /// BindingContext must already be set.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }

        /// <summary>
        /// Alias for DataContext, sharing its getter and setter.
        /// </summary>
        public SetSpendLimitConfirmViewModel ViewModel
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
