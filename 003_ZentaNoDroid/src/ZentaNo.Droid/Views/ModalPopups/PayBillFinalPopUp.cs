/*
 * Shows the outcome of a bill payment in a dialog bound to a PayBillFinalViewModel, switching
 * between a success and a failure presentation from PaymentResult. Only the constructor taking a
 * view model builds the binding context, stores the context and runs Init. The other constructors
 * just call the base Dialog. Init inflates through the binding inflater, widens the window, binds
 * the title, image, texts and visibilities, and makes all three buttons dismiss the dialog. In
 * each pair of texts and button rows, one view binds PaymentResult directly and the other through
 * the inverted visibility converter, so the two show opposite states.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.Droid.Converters;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
    public class PayBillFinalPopUp : Dialog, IMvxBindingContextOwner
    {
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.close_image_button));
        protected ImageView HappySadImage => _happySadImage ?? (_happySadImage = FindViewById<ImageView>(Resource.Id.happySadImageView));
        protected Button CloseButton => _closeButton ?? (_closeButton = FindViewById<Button>(Resource.Id.cancel_button));
        protected Button ReTryButton => _reTryButton ?? (_reTryButton = FindViewById<Button>(Resource.Id.retry_button));
        protected LinearLayout ButtonsRetryContainer => _buttonsRetryContainer ?? (_buttonsRetryContainer = FindViewById<LinearLayout>(Resource.Id.buttonsRetryContainer));
        protected LinearLayout ButtonsCloseContainer => _buttonsCloseContainer ?? (_buttonsCloseContainer = FindViewById<LinearLayout>(Resource.Id.buttonsCloseContainer));
        protected TextView PurchaseDescription => _purchaseDescription ?? (_purchaseDescription = FindViewById<TextView>(Resource.Id.purchaseDescriptionTextView));
        protected TextView PurchaseDescriptionAlternative => _purchaseDescriptionAlternative ?? (_purchaseDescriptionAlternative = FindViewById<TextView>(Resource.Id.purchaseDescriptionTextViewAlternative));
        protected TextView Title => _title ?? (_title = FindViewById<TextView>(Resource.Id.title));
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.titleLayout));
        private ImageView _closeImageButton;
        private ImageView _happySadImage;
        private Button _closeButton;
        private Button _reTryButton;
        private LinearLayout _buttonsRetryContainer;
        private LinearLayout _buttonsCloseContainer;
        private TextView _purchaseDescription;
        private TextView _purchaseDescriptionAlternative;
        private TextView _title;
        private RelativeLayout _headerLayout;
        /// <summary>
        /// Read only by Init to convert the popup width to pixels.
        /// </summary>
        private Context _context;
        private PayBillFinalViewModel _dataContext;
        public IMvxBindingContext BindingContext { get; set; }

        public PayBillFinalPopUp(Context context, PayBillFinalViewModel viewModel) : this(context,
            Resource.Style.CustomDialog)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as MvvmCross.Binding.Droid.Views.IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            // Must be assigned before Init, which dereferences it to get display metrics.
            _context = context;
            Init();
        }

        /// <summary>
        /// This constructor and the remaining ones below never call Init, so their dialogs get no
        /// layout, bindings or button handlers.
        /// </summary>
        public PayBillFinalPopUp(Context context) : this(context, Resource.Style.CustomDialog)
        {
        }

        public PayBillFinalPopUp(Context context, int themeResId) : base(context, themeResId)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime when wrapping an existing Java-side instance.
        /// </summary>
        protected PayBillFinalPopUp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected PayBillFinalPopUp(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected PayBillFinalPopUp(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        void Init()
        {
            SetContentView(Resource.Layout.CodePayFinalModalPopup);

            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            // Converts 720 dp to pixels with the context's metrics. For example, at a density of
            // 1.5 this gives 1080 px.
            int _popupWidth = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);

            // The attributes are read, changed and assigned back, because the window applies the
            // new width only on that assignment.
            WindowManagerLayoutParams windowAttr = Window.Attributes;
            windowAttr.Width = _popupWidth;
            Window.Attributes = windowAttr;

            var set = this.CreateBindingSet<PayBillFinalPopUp, PayBillFinalViewModel>();

            set.Bind(Title).To(vm => vm.Title).OneWay();
            // SucessFailureImageValueConverter turns PaymentResult into the bitmap for the result
            // image.
            set.Bind(HappySadImage).For("Bitmap").To(vm => vm.PaymentResult).WithConversion(new SucessFailureImageValueConverter(), null);
            set.Bind(PurchaseDescription).To(vm => vm.Description);
            set.Bind(PurchaseDescriptionAlternative).To(vm => vm.SubTitle);
            // A true PaymentResult shows PurchaseDescription and the close buttons. The inverted
            // converter then hides the alternative text and the retry row, and a false result
            // reverses this.
            set.Bind(PurchaseDescription).For("Visible").To(vm => vm.PaymentResult);
            set.Bind(PurchaseDescriptionAlternative).For(c => c.Visibility).To(vm => vm.PaymentResult).WithConversion(new MvvmCross.Plugins.Visibility.MvxInvertedVisibilityValueConverter(), null);
            set.Bind(ButtonsRetryContainer).For(c => c.Visibility).To(vm => vm.PaymentResult).WithConversion(new MvvmCross.Plugins.Visibility.MvxInvertedVisibilityValueConverter(), null);
            set.Bind(ButtonsCloseContainer).For("Visible").To(vm => vm.PaymentResult);

            // Retry only dismisses the dialog; no command is bound to it here.
            ReTryButton.Click += (s, e) => { Dismiss(); };
            CloseButton.Click += (s, e) => { Dismiss(); };
            CloseImageButton.Click += (s, e) => { Dismiss(); };
            
            // Apply activates every binding described on the set above.
            set.Apply();

            // 15 dp of horizontal header padding, converted with the application's metrics rather
            // than _context's.
            int headerMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(headerMargin, 0, headerMargin, 0);
        }

        /// <summary>
        /// The setter stores the value and forwards it to the binding context only when one exists.
        /// </summary>
        public PayBillFinalViewModel DataContext { get => _dataContext;
            set {
                _dataContext = value;
                if (BindingContext != null)
                    BindingContext.DataContext = value;}
        }

        public override void SetContentView(int layoutResID)
        {
            // Inflating through the binding context lets bindings declared in the layout be
            // applied. The null parent means no parent layout params are used.
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }

        /// <summary>
        /// ViewModel is an alias for DataContext, so setting either one updates the binding
        /// context.
        /// </summary>
        public PayBillFinalViewModel ViewModel { get => DataContext; set => DataContext = value; }
    }
}
