/*
 * Shows a modal dialog, inflated with MvvmCross binding support, whose confirm button runs the
 * view model's TrackCommand and whose go-back button and close image run
 * NavigateCloseProcessCommand; all three also dismiss the dialog. Only the constructor taking a
 * view model builds the binding context, assigns the view model and calls Init; the other
 * constructors leave the dialog with no content or bindings. Init inflates the layout, sizes the
 * window, creates the bindings and pads the header, and the lazily found controls it uses exist
 * only after that inflation.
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
    public class IssueLoggedModalPopup : Dialog, IMvxBindingContextOwner
    {
        private ImageView _closeImageButton;
        /// <summary>
        /// Each control property looks its view up by id on first use and caches it; a null result
        /// is not kept, so a later access looks the view up again.
        /// </summary>
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.imgBtnClose));
        private Button _confirmButton;
        protected Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.btnConfirm));
        private Button _goBackButton;
        protected Button GoBackButton => _goBackButton ?? (_goBackButton = FindViewById<Button>(Resource.Id.btnCancel));
        private RelativeLayout _headerLayout;
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.rlLogAnIssueHeader));

        private Context _context;
        private IssueLoggedModalViewModel _dataContext;

        public IMvxBindingContext BindingContext { get; set; }

        /// <summary>
        /// Order matters: the binding context must exist before ViewModel is assigned, or the
        /// DataContext setter does not pass the view model on, and _context must be set before Init
        /// reads its display metrics. If the top activity does not implement
        /// IMvxLayoutInflaterHolder, the cast passes null.
        /// </summary>
        public IssueLoggedModalPopup(Context context, IssueLoggedModalViewModel viewModel) : this(context, Resource.Style.alert_dialog_popup_style)
        {
            Activity activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;
            Init();
        }

        public IssueLoggedModalPopup(Context context) : this(context, Resource.Style.alert_dialog_popup_style)
        {
        }

        public IssueLoggedModalPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        protected IssueLoggedModalPopup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected IssueLoggedModalPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected IssueLoggedModalPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        private void Init()
        {
            SetContentView(Resource.Layout.IssueLoggedModalPopupLayout);

            Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

            // Converts 720 density-independent pixels to device pixels; at a density of 2.0 that
            // is 1440 px. The attributes are written back so the window applies the new width.
            int desiredWidth = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);
            var lp = Window.Attributes;
            lp.Width = desiredWidth;
            Window.Attributes = lp;

            // The two buttons bind their default target, while the close image names its Click
            // event explicitly; none of these bindings is active until Apply runs below.
            var set = this.CreateBindingSet<IssueLoggedModalPopup, IssueLoggedModalViewModel>();
            set.Bind(ConfirmButton).To(vm => vm.TrackCommand);
            set.Bind(GoBackButton).To(vm => vm.NavigateCloseProcessCommand);
            set.Bind(CloseImageButton).For("Click").To(vm => vm.NavigateCloseProcessCommand);

            // These handlers only close the dialog; running the commands is left to the bindings
            // above.
            CloseImageButton.Click += (s, e) => // Close
            {
                Dismiss();
            };

            ConfirmButton.Click += (s, e) =>
            {
                Dismiss();
            };

            GoBackButton.Click += (s, e) => // Cancel
            {
                Dismiss();
            };

            set.Apply();

            // Pads the header by 15 dp on the left and right and none on top or bottom, using the
            // application's display metrics rather than those of _context.
            var padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(padding, 0, padding, 0);
        }

        /// <summary>
        /// Stores the view model and forwards it to the binding context when one exists; with the
        /// constructors that build no binding context, the value is only stored.
        /// </summary>
        public IssueLoggedModalViewModel DataContext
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
        /// Inflates through the binding context so binding attributes in the layout are applied,
        /// which is why BindingContext must be set before Init calls this.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }

        /// <summary>
        /// Alias of DataContext; reading and writing go through the same field and forwarding.
        /// </summary>
        public IssueLoggedModalViewModel ViewModel
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
