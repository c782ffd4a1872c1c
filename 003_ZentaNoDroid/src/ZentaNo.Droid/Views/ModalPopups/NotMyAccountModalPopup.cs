/*
 * Shows a modal dialog, bound through MvvmCross to a LinkAccountItemViewModel, that lets the user
 * say a linked account is not theirs. The two-argument view-model constructor builds a binding
 * context from the current top activity, assigns the view model, creates the HUD and then calls
 * Init. Init inflates the layout through the binding inflater, binds the message, HUD and removal
 * command, and wires the other buttons to close the dialog. DataContext and ViewModel share one
 * backing field and forward it to the binding context whenever one exists.
 */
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
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
    public class NotMyAccountModalPopup : Dialog, IMvxBindingContextOwner
    {
        /// <summary>
        /// Each view property finds its view by id on first access and caches it. A null result is
        /// not cached, so the lookup repeats until SetContentView in Init has supplied the views.
        /// </summary>
        protected TextView MessageLabel => _messageLabel ?? (_messageLabel = FindViewById<TextView>(Resource.Id.messageTextView));
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.close_image_button));
        protected Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.cancel_button));
        protected Button RequestRemovalButton => _requestRemovalButton ?? (_requestRemovalButton = FindViewById<Button>(Resource.Id.requestRemoval_button));
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.titleLayout));
        private TextView _messageLabel;
        private ImageView _closeImageButton;
        private Button _cancelButton;
        private Button _requestRemovalButton;
        private RelativeLayout _headerLayout;
        private LinkAccountItemViewModel _dataContext;
        protected BindableHUD BindableHUD { get; set; }

        public NotMyAccountModalPopup(Context context, LinkAccountItemViewModel viewModel) : this(context,
            Resource.Style.CustomDialog)
        {
            // The top activity supplies the layout inflater for binding and hosts the HUD. If it
            // is not an IMvxLayoutInflaterHolder, the cast passes null instead.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            BindingContext = new MvxAndroidBindingContext(context, activity as MvvmCross.Binding.Droid.Views.IMvxLayoutInflaterHolder, viewModel);
            // This assignment comes after BindingContext is created, so the DataContext setter
            // forwards the view model into it. Init then runs with a binding source already
            // present.
            ViewModel = viewModel;
            BindableHUD = new BindableHUD(activity);
            Init();
        }

        public IMvxBindingContext BindingContext { get; set; }

        /// <summary>
        /// This constructor only applies the theme. It sets no binding context or view model and
        /// never calls Init, so the dialog has no content.
        /// </summary>
        public NotMyAccountModalPopup(Context context, int themeResId) : base(context, themeResId)
        {

        }

        void Init()
        {
            
            SetContentView(Resource.Layout.AccessAppModalPopup);

            // Replaces the theme's window background with a transparent one, so only what the
            // inflated layout draws is visible.
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            var set = this.CreateBindingSet<NotMyAccountModalPopup, LinkAccountItemViewModel>();
            
            set.Bind(MessageLabel).For(b => b.Text).To(vm => vm.AccountDescription);
            
            set.Bind(BindableHUD)
               .For(b => b.Visible)
               .To(vm => vm.IsBusy);
            
            set.Bind(RequestRemovalButton)
               .For("Click")
               .To(vm => vm.ConfirmNotMyAccountCommand);
            
            CancelButton.Click += (s, e) =>
            {
                Dismiss();
            };

            CloseImageButton.Click += (s, e) =>{ Dismiss();};
            
            // This runs on the same tap as the bound ConfirmNotMyAccountCommand, so the dialog
            // closes as soon as the command is triggered.
            RequestRemovalButton.Click += (s, e) =>{ Dismiss();};
            
            // Apply activates every binding described on the set above; without it none of them
            // take effect.
            set.Apply();

            // Converts 15 dp to pixels. For example, at a density of 2.0 this gives 30 px, applied
            // as left and right padding only.
            int headerMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
            HeaderLayout.SetPadding(headerMargin, 0, headerMargin, 0);
        }

        /// <summary>
        /// BindingContext is still null when a dialog is built with the theme-only constructor. In
        /// that case the value is stored but not forwarded.
        /// </summary>
        public LinkAccountItemViewModel DataContext { get=>_dataContext; set {
                _dataContext = value;
                if (BindingContext != null)
                    BindingContext.DataContext = value;} }

        public override void SetContentView(int layoutResID)
        {
            // Inflating through the binding context lets bindings declared in the layout be
            // applied. The null parent means no parent layout params are used.
            var view = this.BindingInflate(layoutResID, null);
            base.SetContentView(view);
        }
        
        public LinkAccountItemViewModel ViewModel { get => DataContext; set => DataContext = value; }
    }
}
