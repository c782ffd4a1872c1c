/*
 * Shows a success dialog after a voucher is redeemed, with a sentence bound to
 * RedeemVoucherSuccessViewModel.MobileNumber. The view-model constructor creates a binding context
 * on the current top activity and sets ViewModel, which forwards the model to that context through
 * DataContext. It then calls Init, which inflates EnhancedPopupItemLayout with binding inflation
 * and sizes the window to 720 dp. Init also binds the description, wires two dismiss controls,
 * applies the bindings and pads the header. The other constructors skip Init and leave the dialog
 * empty.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Binding.BindingContext;
using System.Linq.Expressions;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
    public class RedeemVoucherSuccessPopup : Dialog, IMvxBindingContextOwner
    {
        private ImageView _closeImageButton;
        protected ImageView CloseImageButton
        {
            get { return _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.CloseImageButton)); }
        }
        /// <summary>
        /// This "go back" property looks up the view with id CancelButton.
        /// </summary>
        private Button _goBackButton;
        protected Button GoBackButton
        {
            get { return _goBackButton ?? (_goBackButton = FindViewById<Button>(Resource.Id.CancelButton)); }
        }

        private TextView _descriptionBlurb;
        protected TextView DescriptionBlurb
        {
            get { return _descriptionBlurb ?? (_descriptionBlurb = FindViewById<TextView>(Resource.Id.DescriptionBlurb)); }
        }
        /// <summary>
        /// The header container found by EnhancedPopupTitleLayout; Init only changes its padding.
        /// </summary>
        private RelativeLayout _headerLayout;
        protected RelativeLayout HeaderLayout
        {
            get { return _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.EnhancedPopupTitleLayout)); }
        }
        public IMvxBindingContext BindingContext { get; set; }

        RedeemVoucherSuccessViewModel _dataContext;
        private Context _context;


        /// <summary>
        /// The binding context must exist before ViewModel is set, or the view model would only be
        /// stored locally and never reach the bindings.
        /// </summary>
        public RedeemVoucherSuccessPopup(Context context, RedeemVoucherSuccessViewModel viewModel) : this(context, Resource.Style.MvxCustomDialogStyle)
        {
            var currentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            this.BindingContext = new MvxAndroidBindingContext(context, currentTopActivity as IMvxLayoutInflaterHolder, viewModel);
            this.ViewModel = viewModel;

            this._context = context;
            Init();
        }
        /// <summary>
        /// Applies the custom dialog theme but neither inflates nor binds anything.
        /// </summary>
        public RedeemVoucherSuccessPopup(Context context) : this(context, Resource.Style.MvxCustomDialogStyle){}
        public RedeemVoucherSuccessPopup(Context context, int themeResId) : base(context, themeResId) { }
        protected RedeemVoucherSuccessPopup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected RedeemVoucherSuccessPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener) { }

        protected RedeemVoucherSuccessPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler) { }

        void Init()
        {
            
            int resourceId = Resource.Layout.EnhancedPopupItemLayout;

            SetContentView(resourceId);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            // Converts 720 dp to pixels with the context's display density, e.g. a density of 2.0
            // gives 1440 px.
            var width = (int)TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);
            WindowManagerLayoutParams wmlp = Window.Attributes;
            wmlp.Width = width;
            Window.Attributes = wmlp;

            var set = this.CreateBindingSet<RedeemVoucherSuccessPopup, RedeemVoucherSuccessViewModel>();

            // With no For, the binding targets the view's default property, the text of a
            // TextView; MobileNumber "0123" gives "You have redeemed a voucher for 0123.".
            set.Bind(DescriptionBlurb)
                .SourceDescribed("'You have redeemed a voucher for ' + MobileNumber +'.'");

            // Both buttons only dismiss the dialog.
            GoBackButton.Click += (s, e) => {
                Dismiss();
            };

            CloseImageButton.Click += (s, e) => {
                Dismiss();
            };

            // No bound value reaches the description until the set is applied.
            set.Apply();

            // 15 dp, converted with the application's display metrics, is applied as left and
            // right padding only; it has to happen after the layout is inflated.
            var paddingInDp = (int)TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(paddingInDp, 0, paddingInDp, 0);

        }

        /// <summary>
        /// Stores the view model and, when a binding context exists, makes it that context's data
        /// source.
        /// </summary>
        public new RedeemVoucherSuccessViewModel DataContext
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
        /// Binding inflation is needed so MvvmCross processes bind attributes declared in the
        /// layout.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }
        /// <summary>
        /// Alias for DataContext.
        /// </summary>
        public RedeemVoucherSuccessViewModel ViewModel {
            get { return this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
