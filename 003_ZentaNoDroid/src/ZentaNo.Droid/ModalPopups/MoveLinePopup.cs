/*
 * Shows a modal dialog for a MoveLineStep4ViewModel whose message, image and visible button group
 * follow MoveLineModel.WasSuccessful: when the flag is true the OK group shows, when false the
 * close group does, and a converter picks the image from the same flag. OK runs OKCommand through
 * a binding and dismisses; going back only dismisses; the close image dismisses and, on success,
 * also runs OKCommand directly. Only the constructor taking a view model sets the binding context,
 * the view model and _context and then runs Init, and the control properties resolve only after
 * Init inflates the layout.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.ViewModels;
using ZentaNo.Droid.Converters;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Visibility;
using Android.Util;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace ZentaNo.Droid.ModalPopups
{
    public class MoveLinePopup : Dialog, IMvxBindingContextOwner
    {
        private ImageView _closeImageButton;
        /// <summary>
        /// Each control is looked up by id on first use and cached; a null result is not stored, so
        /// it is looked up again on the next access.
        /// </summary>
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.imgBtnClose));
        private Button _goBackButton;
        protected Button GoBackButton => _goBackButton ?? (_goBackButton = FindViewById<Button>(Resource.Id.btnCancel));
        private LinearLayout _closeButtonGroup;
        protected LinearLayout CloseButtonGroup => _closeButtonGroup ?? (_closeButtonGroup = FindViewById<LinearLayout>(Resource.Id.llCloseButtonGrp));
        private LinearLayout _okButtonGroup;
        protected LinearLayout OkButtonGroup => _okButtonGroup ?? (_okButtonGroup = FindViewById<LinearLayout>(Resource.Id.llOkButtonGrp));
        private Button _confirmButton;
        protected Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.btnOk));
        private TextView _successFailureBlurb;
        protected TextView SuccessFailureBlurb => _successFailureBlurb ?? (_successFailureBlurb = FindViewById<TextView>(Resource.Id.tvBlurb));
        private ImageView _imageView;
        protected ImageView ImageView => _imageView ?? (_imageView = FindViewById<ImageView>(Resource.Id.imgView));
        private RelativeLayout _headerLayout;
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.rlLogAnIssueHeader));

        private Context _context;
        private MoveLineStep4ViewModel _dataContext;

        public IMvxBindingContext BindingContext { get; set; }

        /// <summary>
        /// The binding context must exist before ViewModel is assigned, and _context must be set
        /// before Init, which uses it to compute the window width.
        /// </summary>
        public MoveLinePopup(Context context, MoveLineStep4ViewModel viewModel) : this(context, Resource.Style.alert_dialog_popup_style)
        {
            Activity activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;
            Init();
        }

        public MoveLinePopup(Context context) : this(context, Resource.Style.alert_dialog_popup_style)
        {
        }

        public MoveLinePopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        protected MoveLinePopup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected MoveLinePopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected MoveLinePopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        private void Init()
        {
            SetContentView(Resource.Layout.MoveLinePopupLayout);

            Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

            // Converts 720 dp to device pixels, for example 720 × 3.0 = 2160 px on a density-3
            // screen, then writes the attributes back so the width takes effect.
            int desiredWidth = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);
            var lp = Window.Attributes;
            lp.Width = desiredWidth;
            Window.Attributes = lp;

            var set = this.CreateBindingSet<MoveLinePopup, MoveLineStep4ViewModel>();
            // The message text follows WasSuccessfulMessage, and the image's Bitmap target is fed
            // the success flag through SucessFailureImageValueConverter.
            set.Bind(ConfirmButton).To(vm => vm.OKCommand);
            set.Bind(SuccessFailureBlurb).To(vm => vm.WasSuccessfulMessage);
            set.Bind(ImageView).For("Bitmap").To(vm => vm.MoveLineModel.WasSuccessful).WithConversion(new SucessFailureImageValueConverter(), null);
            // The OK group uses the plain visibility converter and the close group the inverted
            // one, so a given flag shows one group and hides the other: true shows OK, false shows
            // close.
            set.Bind(OkButtonGroup).For(c => c.Visibility).To(vm => vm.MoveLineModel.WasSuccessful).WithConversion(new MvxVisibilityValueConverter(), null);
            set.Bind(CloseButtonGroup).For(c => c.Visibility).To(vm => vm.MoveLineModel.WasSuccessful).WithConversion(new MvxInvertedVisibilityValueConverter(), null);

            // Going back runs no command and only closes the dialog.
            GoBackButton.Click += (s, e) =>
            {
                Dismiss();


            };

            // After success, closing also runs OKCommand, so it ends the same way as pressing OK;
            // after failure it only dismisses. The flag is read when the image is tapped, not when
            // the dialog is built.
            CloseImageButton.Click += (s, e) =>
            {
                Dismiss();

                if (ViewModel.MoveLineModel.WasSuccessful)
                {
                    ViewModel.OKCommand.Execute();
                }
            };

            // OKCommand is run by the binding above; this handler only closes the dialog.
            ConfirmButton.Click += (s, e) =>
            {
                Dismiss();
            };

            set.Apply();

            // Adds 15 dp of horizontal padding to the header, using the application's display
            // metrics rather than those of _context.
            var padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(padding, 0, padding, 0);
        }

        /// <summary>
        /// Forwards the view model to the binding context when one exists; otherwise the value is
        /// only stored, and bindings keep their previous source.
        /// </summary>
        public MoveLineStep4ViewModel DataContext
        {
            get => _dataContext;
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
        /// Inflates via the binding context so the layout's binding attributes are applied; it
        /// relies on BindingContext being set before Init calls it.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }

        /// <summary>
        /// Alias of DataContext; the close handler reads the view model through this property.
        /// </summary>
        public MoveLineStep4ViewModel ViewModel
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
