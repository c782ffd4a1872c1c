/*
 * Three modal dialogs show the result of a transfer, each binding one layout to an MvvmCross view
 * model. The view-model constructor builds a binding context from the current top activity, stores
 * the view model and context, and then calls Init. Init inflates the layout through that binding
 * context, makes the window 720 dp wide on a transparent background, and binds the bottom button
 * to a view-model command. It also makes both buttons dismiss the dialog and pads the header. The
 * binding context must exist before Init runs, because SetContentView inflates through it. The
 * other constructors pass straight through to Dialog and build no content.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
    public class TransferAirtimeFailurePopup : Dialog, IMvxBindingContextOwner
    {
        /// <summary>
        /// View references are found on first use and cached here.
        /// </summary>
        private ImageView _closeImageButton;
        private Button _cancelButton;
        private RelativeLayout _headerLayout;

        /// <summary>
        /// Read by Init for display metrics, so it must be set before Init is called.
        /// </summary>
        private Context _context;
        TransferAirtimeFailureViewModel _dataContext;


        protected ImageView CloseImageButton
        {
            get
            {
                // FindViewById returns null until content has been set; a null result is not
                // cached, so a later call looks up the view again.
                return _closeImageButton ??
                    (_closeImageButton = FindViewById<ImageView>(Resource.Id.transferAirtimeResultCloseImageButton));
            }
        }

        protected Button CancelButton
        {
            get
            {
                return _cancelButton ??
                    (_cancelButton = FindViewById<Button>(Resource.Id.transferAirtimeResultCancelButton));
            }
        }
        protected RelativeLayout HeaderLayout
        {
            get
            {
                return _headerLayout ??
                    (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.transferAirtimeModalResultHeaderLayout));
            }
        }
        /// <summary>
        /// Only the view-model constructor assigns this; SetContentView needs it to be non-null.
        /// </summary>
        public IMvxBindingContext BindingContext { get; set; }



        /// <summary>
        /// The order matters. The themed base dialog is created first, then the binding context,
        /// then the view model and context are stored. Init comes last because it uses all of them.
        /// If the top activity is not an IMvxLayoutInflaterHolder, the `as` cast passes null to the
        /// binding context.
        /// </summary>
        public TransferAirtimeFailurePopup(Context context, TransferAirtimeFailureViewModel viewModel) : this(context, Resource.Style.AppTheme_CustomModal)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;

            Init();
        }

        /// <summary>
        /// Applies the custom modal theme but does not call Init, so no content or bindings are set
        /// up.
        /// </summary>
        public TransferAirtimeFailurePopup(Context context) : this(context, Resource.Style.AppTheme_CustomModal)
        {

        }

        public TransferAirtimeFailurePopup(Context context, int themeResId) : base(context, themeResId)
        {

        }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java dialog object.
        /// </summary>
        protected TransferAirtimeFailurePopup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Forwards the cancelable flag and cancel callback to Dialog without building content.
        /// </summary>
        protected TransferAirtimeFailurePopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {

        }

        protected TransferAirtimeFailurePopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {

        }


        private void Init()
        {

            SetContentView(Resource.Layout.TransferAirtimeFailurePopup);
            Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            // Converts 720 dp to pixels using the context's density; at density 2.0 this gives
            // 1440 px. The attributes are assigned back to the window so the new width takes
            // effect.
            var width = (Int32)global::Android.Util.TypedValue.ApplyDimension(ComplexUnitType.Dip, 720f, this._context.Resources.DisplayMetrics);
            var attrs = this.Window.Attributes;
            attrs.Width = width;
            this.Window.Attributes = attrs;

            var set = this.CreateBindingSet<TransferAirtimeFailurePopup, TransferAirtimeFailureViewModel>();

            // For a Button, MvvmCross binds to Click by default, so tapping runs TryAgainCommand.
            // The Click handler added below also dismisses the dialog, and both fire on the same
            // tap.
            set.Bind(CancelButton).To(vm => vm.TryAgainCommand);

            set.Apply();

            // Configure close button
            CloseImageButton.Click += (s, e) => Dismiss();

            CancelButton.Click += (s, e) => Dismiss();

            // The horizontal padding comes from the application context's metrics rather than
            // _context: 15 dp, which is 30 px at density 2.0. Top and bottom padding are set to
            // zero.
            var paddingSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, global::Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(paddingSize, 0, paddingSize, 0);
        }

        /// <summary>
        /// Forwards the value to the binding context when it exists, so bound views refresh. Before
        /// that, only the field is set.
        /// </summary>
        public TransferAirtimeFailureViewModel DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }


        public override void SetContentView(int layoutResID)
        {
            // Inflating through the binding context wires the layout's binding attributes to the
            // data context. A null root means the inflated view is not attached to any parent
            // until it is handed to the dialog.
            var parent = BindingContext.BindingInflate(layoutResID, null);
            base.SetContentView(parent);
        }


        /// <summary>
        /// Alias for DataContext, so setting either one updates the bindings.
        /// </summary>
        public TransferAirtimeFailureViewModel ViewModel
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }

    /// <summary>
    /// Built the same way as the failure popup, but bound to a success view model. Its bottom
    /// button runs SendMoreAirtimeCommand and then dismisses the dialog.
    /// </summary>
    public class TransferAirtimeSuccesPopup : Dialog, IMvxBindingContextOwner
    {
        private ImageView _closeImageButton;
        private Button _cancelButton;
        private RelativeLayout _headerLayout;

        private Context _context;
        TransferAirtimeSuccessViewModel _dataContext;


        protected ImageView CloseImageButton
        {
            get
            {
                // Uses the same view ids as the failure popup, which the success layout has to
                // provide.
                return _closeImageButton ??
                    (_closeImageButton = FindViewById<ImageView>(Resource.Id.transferAirtimeResultCloseImageButton));
            }
        }

        protected Button CancelButton
        {
            get
            {
                return _cancelButton ??
                    (_cancelButton = FindViewById<Button>(Resource.Id.transferAirtimeResultCancelButton));
            }
        }
        protected RelativeLayout HeaderLayout
        {
            get
            {
                return _headerLayout ??
                    (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.transferAirtimeModalResultHeaderLayout));
            }
        }
        public IMvxBindingContext BindingContext { get; set; }



        /// <summary>
        /// Sets the binding context, view model and context in that order before Init, matching the
        /// failure popup.
        /// </summary>
        public TransferAirtimeSuccesPopup(Context context, TransferAirtimeSuccessViewModel viewModel) : this(context, Resource.Style.AppTheme_CustomModal)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;

            Init();
        }

        public TransferAirtimeSuccesPopup(Context context) : this(context, Resource.Style.AppTheme_CustomModal)
        {

        }

        /// <summary>
        /// Creates a themed dialog with no binding context; calling SetContentView on such an
        /// instance needs BindingContext to be assigned first.
        /// </summary>
        public TransferAirtimeSuccesPopup(Context context, int themeResId) : base(context, themeResId)
        {

        }

        protected TransferAirtimeSuccesPopup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        protected TransferAirtimeSuccesPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {

        }

        protected TransferAirtimeSuccesPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {

        }


        private void Init()
        {

            // Inflation goes through the overridden SetContentView, so the binding context must
            // already exist.
            SetContentView(Resource.Layout.TransferAirtimeSuccessPopup);
            Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            // The same 720 dp width as the failure popup, converted with this dialog's context.
            var width = (Int32)global::Android.Util.TypedValue.ApplyDimension(ComplexUnitType.Dip, 720f, this._context.Resources.DisplayMetrics);
            var attrs = this.Window.Attributes;
            attrs.Width = width;
            this.Window.Attributes = attrs;

            var set = this.CreateBindingSet<TransferAirtimeSuccesPopup, TransferAirtimeSuccessViewModel>();

            // Binds the button's Click to SendMoreAirtimeCommand.
            set.Bind(CancelButton).To(vm => vm.SendMoreAirtimeCommand);

            // The dismiss handlers are attached before Apply here. The bound command and these
            // handlers all run on a click.
            CancelButton.Click += (s, e) => Dismiss();
            CloseImageButton.Click += (s, e) => Dismiss();


            set.Apply();

            // 15 dp of left and right padding on the header.
            var paddingSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, global::Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(paddingSize, 0, paddingSize, 0);
        }

        /// <summary>
        /// Keeps the stored view model and the binding context's data context in step.
        /// </summary>
        public TransferAirtimeSuccessViewModel DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }


        /// <summary>
        /// Inflates with the binding-aware inflater so that layout bindings resolve against the
        /// success view model.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var parent = BindingContext.BindingInflate(layoutResID, null);
            base.SetContentView(parent);
        }


        public TransferAirtimeSuccessViewModel ViewModel
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }

    /// <summary>
    /// Shows a data transfer success using the airtime success layout, so the view ids looked up by
    /// its properties match that layout. Its bottom button runs CloseCommand and then dismisses the
    /// dialog.
    /// </summary>
    public class TransferDataSuccesPopup : Dialog, IMvxBindingContextOwner
    {
        private ImageView _closeImageButton;
        private Button _cancelButton;
        private RelativeLayout _headerLayout;

        private Context _context;
        TransferDataSuccessViewModel _dataContext;


        protected ImageView CloseImageButton
        {
            get
            {
                return _closeImageButton ??
                    (_closeImageButton = FindViewById<ImageView>(Resource.Id.transferAirtimeResultCloseImageButton));
            }
        }

        protected Button CancelButton
        {
            get
            {
                return _cancelButton ??
                    (_cancelButton = FindViewById<Button>(Resource.Id.transferAirtimeResultCancelButton));
            }
        }
        protected RelativeLayout HeaderLayout
        {
            get
            {
                return _headerLayout ??
                    (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.transferAirtimeModalResultHeaderLayout));
            }
        }
        public IMvxBindingContext BindingContext { get; set; }



        /// <summary>
        /// Same construction order as the other popups: binding context, then view model and
        /// context, then Init.
        /// </summary>
        public TransferDataSuccesPopup(Context context, TransferDataSuccessViewModel viewModel) : this(context, Resource.Style.AppTheme_CustomModal)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;

            Init();
        }

        public TransferDataSuccesPopup(Context context) : this(context, Resource.Style.AppTheme_CustomModal)
        {

        }

        public TransferDataSuccesPopup(Context context, int themeResId) : base(context, themeResId)
        {

        }

        protected TransferDataSuccesPopup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        protected TransferDataSuccesPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {

        }

        protected TransferDataSuccesPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {

        }


        private void Init()
        {

            // Inflates the airtime success layout for a data transfer result.
            SetContentView(Resource.Layout.TransferAirtimeSuccessPopup);
            Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            // Converts 720 dp to pixels for the window width.
            var width = (Int32)global::Android.Util.TypedValue.ApplyDimension(ComplexUnitType.Dip, 720f, this._context.Resources.DisplayMetrics);
            var attrs = this.Window.Attributes;
            attrs.Width = width;
            this.Window.Attributes = attrs;

            var set = this.CreateBindingSet<TransferDataSuccesPopup, TransferDataSuccessViewModel>();

            // Tapping the button runs CloseCommand, and the Click handlers below also dismiss the
            // dialog.
            set.Bind(CancelButton).To(vm => vm.CloseCommand);

            CancelButton.Click += (s, e) => Dismiss();
            CloseImageButton.Click += (s, e) => Dismiss();


            // Applies the single CloseCommand binding.
            set.Apply();

            var paddingSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, global::Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(paddingSize, 0, paddingSize, 0);
        }

        /// <summary>
        /// Forwards new view models to the binding context once it exists.
        /// </summary>
        public TransferDataSuccessViewModel DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }


        /// <summary>
        /// Routes layout inflation through the binding context so bindings in the layout are
        /// applied.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var parent = BindingContext.BindingInflate(layoutResID, null);
            base.SetContentView(parent);
        }


        /// <summary>
        /// Alias for DataContext, kept so that all three popups expose the same property.
        /// </summary>
        public TransferDataSuccessViewModel ViewModel
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
