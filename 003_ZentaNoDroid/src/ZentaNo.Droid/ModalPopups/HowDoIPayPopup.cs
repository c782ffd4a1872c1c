/*
 * Shows a closable dialog whose EFT reference text and busy overlay follow a HowDoIPayViewModel
 * through MvvmCross bindings. The constructor builds the binding context for the current top
 * activity and assigns the view model before Init. Init inflates the layout through that context,
 * sets a fixed window width, binds the views and pads the header. The close icon and the close
 * button only dismiss the dialog.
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
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.ModalPopups
{
    public class HowDoIPayPopup : Dialog, IMvxBindingContextOwner
    {
		TextView _eftRefLabel;

		/// <summary>
		/// The view is looked up on first read and cached, so it is only usable after
		/// SetContentView.
		/// </summary>
		protected TextView EftRefLabel
		{
			get { return _eftRefLabel ?? (_eftRefLabel = FindViewById<TextView> (Resource.Id.eftRefLabel)); }
		}

		ImageView _closeImageButton;

		protected ImageView CloseImageButton
		{
			get { return _closeImageButton ?? (_closeImageButton = FindViewById<ImageView> (Resource.Id.closeImageButton)); }
		}

		Button _closeButton;

		protected Button CloseButton
		{
			get { return _closeButton ?? (_closeButton = FindViewById<Button> (Resource.Id.defaultButton)); }
		}

		RelativeLayout _headerLayout;

		protected RelativeLayout HeaderLayout
		{
			get { return _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout> (Resource.Id.header)); }
		}

        public HowDoIPayPopup(Context context, HowDoIPayViewModel viewModel)
            : this(context, Resource.Style.CoolDialogAlert)
        {
			// The binding context is created before ViewModel is assigned so that the DataContext
			// setter forwards the model. Init comes last because it inflates through that context.
			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
			ViewModel = viewModel;
			BindableHUD = new BindableHUD(activity);
            Init();
        }

        public HowDoIPayPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        void Init()
        {
			SetContentView (Resource.Layout.ViaEftModal);
			Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            // This is 720 dip in pixels for this dialog's context, for example 1440 at density
            // 2.0. The width is written back through Window.Attributes, which is how the window
            // picks up the change.
            var width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 720, this.Context.Resources.DisplayMetrics);

            var parameters = Window.Attributes;
            parameters.Width = width;
            Window.Attributes = parameters;

			var bindingSet = this.CreateBindingSet<HowDoIPayPopup, HowDoIPayViewModel>();

            bindingSet.Bind(BindableHUD).For(b => b.Visible).To(vm => vm.IsBusy).Apply();

            // This binding is activated by bindingSet.Apply below, after the click handlers are
            // attached.
            bindingSet.Bind(EftRefLabel).For(c => c.Text).To(vm => vm.EftReference);

            CloseButton.Click += (s, e) =>
            {
                Dismiss();
            };

            CloseImageButton.Click += (s, e) =>
            {
                Dismiss();
            };

			bindingSet.Apply();

			// This is 15 dip in pixels, truncated. At density 1.5 it is 22.5, giving 22 pixels of
			// padding on the header's left and right.
			var sizeNowInPixels = (int)TypedValue.ApplyDimension (ComplexUnitType.Dip, 
				15f,
				Application.Context.Resources.DisplayMetrics);

			HeaderLayout.SetPadding(sizeNowInPixels, 0, sizeNowInPixels, 0);
		}

		HowDoIPayViewModel _dataContext;

		public new HowDoIPayViewModel DataContext
		{
			get { return _dataContext; }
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
		/// Inflating through the binding context lets bindings declared in the layout attach to the
		/// current data context.
		/// </summary>
		public override void SetContentView(int layoutResID)
		{
			var view = this.BindingInflate(layoutResID, null);
			base.SetContentView (view);
		}

		public new HowDoIPayViewModel ViewModel
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

        public IMvxBindingContext BindingContext
        {
            get;
            set;
        }

        protected BindableHUD BindableHUD { get; set; }
	}
}
