/*
 * Shows a modal dialog for a LogAnIssueFailModalViewModel in which only the confirm button is
 * bound to a command, TalkToUsCommand; the go-back button and the close image just dismiss the
 * dialog, and the confirm button dismisses it as well. The constructor taking a view model builds
 * the binding context, assigns the view model and runs Init, in that order; the other constructors
 * skip all three and leave no content or bindings. Init inflates the layout through the binding
 * context, widens the window to 720 dp, binds and wires the controls, and pads the header.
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
    public class LogAnIssueFailModalPopup : Dialog, IMvxBindingContextOwner
    {
        private ImageView _closeImageButton;
        /// <summary>
        /// Controls are found by id on first access and cached; they resolve only after
        /// SetContentView has inflated the layout, and a null lookup is retried next time.
        /// </summary>
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.imgBtnClose));
        private Button _goBackButton;
        protected Button GoBackButton => _goBackButton ?? (_goBackButton = FindViewById<Button>(Resource.Id.btnCancel));
        private Button _confirmButton;
        protected Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.btnConfirm));
        private TextView _cancelBlurb;
        protected TextView CancelBlurb => _cancelBlurb ?? (_cancelBlurb = FindViewById<TextView>(Resource.Id.tvSuccessResult));
        private RelativeLayout _headerLayout;
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.rlLogAnIssueHeader));

        private Context _context;
        private LogAnIssueFailModalViewModel _dataContext;

        public IMvxBindingContext BindingContext { get; set; }

        /// <summary>
        /// BindingContext has to be created before ViewModel is assigned so the setter can forward
        /// it, and _context has to be set before Init, which reads its resources.
        /// </summary>
        public LogAnIssueFailModalPopup(Context context, LogAnIssueFailModalViewModel viewModel) : this(context, Resource.Style.alert_dialog_popup_style)
        {
            Activity activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
            ViewModel = viewModel;
            _context = context;
            Init();
        }

        public LogAnIssueFailModalPopup(Context context) : this(context, Resource.Style.alert_dialog_popup_style)
        {
        }

        public LogAnIssueFailModalPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        protected LogAnIssueFailModalPopup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected LogAnIssueFailModalPopup(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected LogAnIssueFailModalPopup(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        /// <summary>
        /// Runs only from the view-model constructor, after _context and BindingContext are set.
        /// </summary>
        private void Init()
        {
            SetContentView(Resource.Layout.LogAnIssueFailModalPopupLayout);

            Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

            // 720 dp becomes device pixels; at a density of 1.5 that is 1080 px. Writing the
            // attributes back makes the window take the width.
            int desiredWidth = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, _context.Resources.DisplayMetrics);
            var lp = Window.Attributes;
            lp.Width = desiredWidth;
            Window.Attributes = lp;

            var set = this.CreateBindingSet<LogAnIssueFailModalPopup, LogAnIssueFailModalViewModel>();
            // The confirm button is the only control bound to a command; the binding becomes
            // active when Apply runs below.
            set.Bind(ConfirmButton).To(vm => vm.TalkToUsCommand);


            // Going back and closing run no view model command; they only close the dialog.
            GoBackButton.Click += (s, e) => // Cancel
            {
                Dismiss();

            };

            CloseImageButton.Click += (s, e) =>
            {
                Dismiss();

            };

            ConfirmButton.Click += (s, e) =>
            {
                Dismiss();
            };

            set.Apply();

            // Horizontal header padding of 15 dp on each side, zero vertically, measured with the
            // application's display metrics.
            var padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(padding, 0, padding, 0);
        }

        public LogAnIssueFailModalViewModel DataContext
        {
            get => _dataContext;
            // The binding context is updated only when it exists, so assigning a view model
            // without one just stores the value.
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
        /// Binding-aware inflation needs BindingContext, which is why it is created before Init
        /// calls this.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }

        /// <summary>
        /// Alias of DataContext, sharing its field and forwarding.
        /// </summary>
        public LogAnIssueFailModalViewModel ViewModel
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
