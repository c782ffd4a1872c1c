/*
 * Shows a bundle confirmation dialog whose layout is bound to a ConfirmBundleViewModel. The
 * view-model constructor builds an MvvmCross binding context around the current top activity,
 * hands it the view model through DataContext, then runs Init. Init inflates the layout through
 * that context, widens the window to 720 dp, binds the labels, button texts, visibility and the
 * confirm command, and makes every button close the dialog. The control properties look up their
 * views lazily, so they only resolve once the content view is set.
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
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Plugins.Visibility;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
	public class ConfirmBundlePopUp : Dialog, IMvxBindingContextOwner
    {
        ImageView _closeImageButton;
        Button _goBackButton;
        Button _confirmButton;
        TextView _bundleDescription;
        TextView _bundleName;
        TextView _bundleTypeLabel;
        TextView _bundleBlurb;
        RelativeLayout _headerLayout;

        /**
            * References to Xamarin UI Controls
            */
        protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView> (Resource.Id.close_img));
        /// <summary>
        /// A FindViewById result of null is not cached, so the lookup is retried on the next
        /// access; these properties only find their views after Init has set the content view.
        /// </summary>
        protected Button GoBackButton => _goBackButton ?? (_goBackButton = FindViewById<Button> (Resource.Id.book_button));
        protected Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button> (Resource.Id.continue_button));
        protected TextView BundleDescription => _bundleDescription ?? (_bundleDescription = FindViewById<TextView> (Resource.Id.bundle_description_label));
        protected TextView BundleName => _bundleName ?? (_bundleName = FindViewById<TextView> (Resource.Id.bundle_name_label));
        protected TextView BundleTypeLabel => _bundleTypeLabel ?? (_bundleTypeLabel = FindViewById<TextView> (Resource.Id.bundle_title_label));
        protected TextView BundleBlurb => _bundleBlurb ?? (_bundleBlurb = FindViewById<TextView> (Resource.Id.bundle_blurb));
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout> (Resource.Id.header_layout));

        /**
            * Data Binding Properties
            */
        public IMvxBindingContext BindingContext { get; set; }
        private ConfirmBundleViewModel _dataContext;
        /// <summary>
        /// Keeps the view model locally and forwards it to the binding context when one exists; if
        /// BindingContext is still null only the field changes, so the context has to be created
        /// first.
        /// </summary>
        public ConfirmBundleViewModel DataContext {
            get { return _dataContext; }
            set {
                _dataContext = value;
                if (BindingContext != null)
                    BindingContext.DataContext = value;
            }
        }

		public ConfirmBundleViewModel ViewModel
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

        /**
            * Other important local variables
            */
        private Context _context;

		/// <summary>
		/// Order matters: the binding context must exist before ViewModel is assigned so the model
		/// reaches it, and Init runs last because its inflation and bindings use that context. If
		/// the top activity is null or not a layout-inflater holder, the cast passes null.
		/// </summary>
		public ConfirmBundlePopUp (Context context, ConfirmBundleViewModel viewModel):this(context, Resource.Style.DialogSlideAnim)
        {
            var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>()?.Activity;

            BindingContext = new MvvmCross.Binding.Droid.BindingContext.MvxAndroidBindingContext(
                context, topActivity as IMvxLayoutInflaterHolder, viewModel);

            ViewModel = viewModel;
            _context = context;
            this.Init ();
        }

        /// <summary>
        /// Only the view-model constructor calls Init, so this constructor and the theme
        /// constructor leave the dialog without content or bindings.
        /// </summary>
        public ConfirmBundlePopUp(Context context) : this(context, Resource.Style.DialogSlideAnim)
        { }

        public ConfirmBundlePopUp(Context context, int themeResId) : base(context, themeResId)
        {}

        #region Constructors

        protected ConfirmBundlePopUp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected ConfirmBundlePopUp(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected ConfirmBundlePopUp(Context context, bool cancelable, EventHandler cancelHandler) : base(context, cancelable, cancelHandler)
        {
        }

        #endregion

        /// <summary>
        /// Intialize Everything
        /// </summary>
        private void Init()
        {
            SetContentView (Resource.Layout.fragment_activate_bundle_modal);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            // Converts 720 dp to pixels for the current screen; at a density of 2.0 this gives
            // 1440 px, which becomes the window width.
            int size = (int)TypedValue.ApplyDimension(
                ComplexUnitType.Dip,
                720,
                _context.Resources.DisplayMetrics);
            var layoutParams = this.Window.Attributes;
            layoutParams.Width = size;
            this.Window.Attributes = layoutParams;


            var set = this.CreateBindingSet<ConfirmBundlePopUp, ConfirmBundleViewModel>();
            set.Bind (ConfirmButton).To (vm => vm.ContinueCommand);

            set.Bind (ConfirmButton).For (c => c.Text).To (vm => vm.ContinueButtonText);
            set.Bind (GoBackButton).For (c => c.Text).To (vm => vm.BackButtonText);
            set.Bind (BundleDescription).To (vm => vm.Description);
            set.Bind(BundleName).To(vm => vm.BundleName);
            // The inverted converter hides the name when LoginRequired is true and shows it when
            // false; the type label and blurb below follow the same rule.
            set.Bind(BundleName).For(c => c.Visibility).To(vm => vm.LoginRequired).WithConversion (new MvxInvertedVisibilityValueConverter());
            // Binding expression that appends a period, so a BundleType of "Gold" displays
            // "Gold.".
            set.Bind(BundleTypeLabel).SourceDescribed("BundleType + '.'");
			set.Bind(BundleTypeLabel).For(c => c.Visibility).To(vm => vm.LoginRequired).WithConversion(new MvxInvertedVisibilityValueConverter());
            set.Bind(BundleBlurb).For(c => c.Visibility).To(vm => vm.LoginRequired).WithConversion(new MvxInvertedVisibilityValueConverter());

			// Each button closes the dialog, the confirm button included; the confirm button also
			// fires ContinueCommand through its binding above.
			GoBackButton.Click += (s, e) => { Dismiss(); };
			CloseImageButton.Click += (s, e) => { Dismiss(); };
			ConfirmButton.Click += (s, e) => { Dismiss(); };

			// None of the bindings above take effect until Apply attaches them to the current
			// DataContext.
			set.Apply ();

            // Adjust UI
            int _defaultPadding = (int)TypedValue.ApplyDimension(
            ComplexUnitType.Dip,
            15,
            Android.App.Application.Context.Resources.DisplayMetrics);

            // 15 dp of horizontal padding on the header, about 30 px at density 2.0, with no top
            // or bottom padding.
            HeaderLayout.SetPadding (_defaultPadding, 0, _defaultPadding, 0);
        }

        /// <summary>
        /// Hooks up bindable ContentView to DataContext
        /// </summary>
        /// <param name="layoutResID"></param>
        public override void SetContentView(int layoutResID)
        {
            // BindingInflate creates the views through the binding context, so bindings declared
            // in the layout attach to DataContext; null means no parent supplies layout
            // parameters.
            var contentView = this.BindingInflate(layoutResID, null);
            base.SetContentView(contentView);
        }
    }
}
