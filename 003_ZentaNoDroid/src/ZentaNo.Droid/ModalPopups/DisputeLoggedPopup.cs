/*
 * Shows a dialog confirming that a dispute was logged, with its layout bound to a
 * DisputeLoggedViewModel. The view-model constructor builds an MvvmCross binding context and a
 * BindableHUD around the current top activity, assigns the view model, then runs Init. Init
 * inflates the bindable layout, ties the HUD to IsBusy, the track button to TrackCommand and the
 * case label to CaseId, and makes every button close the dialog.
 */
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
using ZentaNo.ViewModels;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.ModalPopups
{
	public class DisputeLoggedPopup : Dialog, IMvxBindingContextOwner
    {
        TextView _messageLabel;
        TextView _caseNumberLabel;
        ImageView _closeImageButton;
        Button _cancelButton;
        Button _trackButton;
        RelativeLayout _headerLayout;

        /**
         * References to Xamarin UI Controls
         */
		protected TextView MessageLabel => _messageLabel ?? (_messageLabel = FindViewById<TextView>(Resource.Id.message_label));
		/// <summary>
		/// Lazily found views; a null lookup is not cached, so these only resolve after Init has
		/// set the content view.
		/// </summary>
		protected TextView CaseNumberLabel => _caseNumberLabel ?? (_caseNumberLabel = FindViewById<TextView>(Resource.Id.case_number_label));
		protected ImageView CloseImageButton => _closeImageButton ?? (_closeImageButton = FindViewById<ImageView>(Resource.Id.close_img));
		protected Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.book_button));
		protected Button TrackButton => _trackButton ?? (_trackButton = FindViewById<Button>(Resource.Id.btn_yes));
        protected RelativeLayout HeaderLayout => _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout>(Resource.Id.header_layout));

        /**
         * Data Binding Properties
         */
        public IMvxBindingContext BindingContext { get; set; }
		protected BindableHUD BindableHUD { get; set; }
		private DisputeLoggedViewModel _dataContext;
		/// <summary>
		/// Forwards the view model to the binding context only when one exists, so the context has
		/// to be created before the assignment.
		/// </summary>
		public DisputeLoggedViewModel DataContext
		{
			get { return _dataContext; }
			set {
				_dataContext = value;
				if (BindingContext != null)
					BindingContext.DataContext = value;
			}
		}

		public DisputeLoggedViewModel ViewModel
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

		/// <summary>
		/// The HUD is created before Init because Init binds its Visible property, and the binding
		/// context comes before the ViewModel assignment so the model reaches it.
		/// </summary>
		public DisputeLoggedPopup(Context context, DisputeLoggedViewModel viewModel) : this(context, Resource.Style.DialogSlideAnim)
        {
            var topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>()?.Activity;

            BindingContext = new MvvmCross.Binding.Droid.BindingContext.MvxAndroidBindingContext(
                context, topActivity as IMvxLayoutInflaterHolder, viewModel);

            ViewModel = viewModel;
            BindableHUD = new BindableHUD(topActivity);

            Init ();
        }

		/// <summary>
		/// Does not call Init, so a dialog made this way has no content or bindings.
		/// </summary>
		public DisputeLoggedPopup(Context context, int themeResId) : base(context, themeResId)
        {}

        /// <summary>
        /// Intialize Everything
        /// </summary>
		private void Init()
        {
			SetContentView(Resource.Layout.fragment_dispute_logged_modal);
            Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

			var set = this.CreateBindingSet<DisputeLoggedPopup, DisputeLoggedViewModel>();

			// The HUD's Visible property follows the view model's IsBusy.
			set.Bind(BindableHUD).For(b => b.Visible).To(vm => vm.IsBusy);

			// A tap on Track runs TrackCommand through this binding and also closes the dialog
			// through the handler below.
			set.Bind(TrackButton).For("Click").To(vm => vm.TrackCommand);

            CancelButton.Click += (s, e) => { Dismiss(); };
			CloseImageButton.Click += (s, e) => { Dismiss(); };
			TrackButton.Click += (s, e) => { Dismiss(); };

			set.Bind(CaseNumberLabel).For(v => v.Text).To(vm => vm.CaseId);

			set.Apply();

            // Adjust UI
            int _defaultPadding = (int)TypedValue.ApplyDimension(
            ComplexUnitType.Dip,
            15,
            Android.App.Application.Context.Resources.DisplayMetrics);

            HeaderLayout.SetPadding (_defaultPadding, 0, _defaultPadding, 0);

        }

        /// <summary>
        /// Hooks up bindable ContentView to DataContext
        /// </summary>
        /// <param name="layoutResID"></param>
        public override void SetContentView(int layoutResID)
        {
            // Inflating through the binding context lets bindings declared in the layout attach to
            // DataContext; null means no parent supplies layout parameters.
            var contentView = this.BindingInflate(layoutResID, null);
            base.SetContentView(contentView);
        }
    }
}
