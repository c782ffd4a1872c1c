/*
 * Shows a modal dialog whose subtitle and busy overlay follow an EmailBillFinalViewModel through
 * MvvmCross bindings. The constructor builds a binding context for the current top activity, hands
 * it the view model, then runs Init. Init inflates the layout through that context, binds the
 * views and pads the header. The view properties look up their views lazily, so they only work
 * once the content view is set.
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
    public class EmailBillFinalPopup : Dialog, IMvxBindingContextOwner
    {
		TextView _subTitleLabel;

		/// <summary>
		/// The view is looked up on first read and then cached. A read before SetContentView finds
		/// nothing, and because a null result is not cached, the lookup runs again on the next
		/// read.
		/// </summary>
		protected TextView SubTitleLabel
		{
			get { return _subTitleLabel ?? (_subTitleLabel = FindViewById<TextView> (Resource.Id.subTitleLabel)); }
		}

		Button _requestRemovalButton;

		protected Button RequestRemovalButton
		{
			get { return _requestRemovalButton ?? (_requestRemovalButton = FindViewById<Button> (Resource.Id.requestRemovalButton)); }
		}


		RelativeLayout _headerLayout;

		protected RelativeLayout HeaderLayout
		{
			get { return _headerLayout ?? (_headerLayout = FindViewById<RelativeLayout> (Resource.Id.header)); }
		}

        public EmailBillFinalPopup(Context context, EmailBillFinalViewModel viewModel)
            : this(context, Resource.Style.CoolDialogAlert)
        {
			// BindingContext has to exist before ViewModel is assigned, because the DataContext
			// setter only forwards the model when a context is present. Init runs last because it
			// inflates through that context.
			var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
			BindingContext = new MvxAndroidBindingContext(context, activity as IMvxLayoutInflaterHolder, viewModel);
			ViewModel = viewModel;
            BindableHUD = new BindableHUD(activity);
            Init();
        }

        public EmailBillFinalPopup(Context context, int themeResId) : base(context, themeResId)
        {
        }

        void Init()
        {
			SetContentView (Resource.Layout.EmailBillFinalModal);
			Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

			var bindingSet = this.CreateBindingSet<EmailBillFinalPopup, EmailBillFinalViewModel>();

            bindingSet.Bind(BindableHUD).For(b => b.Visible).To(vm => vm.IsBusy).Apply();

            // This button only closes the dialog; no view model command is bound to it.
            RequestRemovalButton.Click += (s, e) =>
            {
                Dismiss();
            };

            bindingSet.Bind(SubTitleLabel).For(v => v.Text).To(vm => vm.SubTitle);

			bindingSet.Apply();

			// This is 15 dip in pixels for the current density, truncated to int. At density 2.0
			// it is 30; at 1.5 it is 22.5, which becomes 22.
			var sizeNowInPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip,
				15f,
				Application.Context.Resources.DisplayMetrics);

			HeaderLayout.SetPadding(sizeNowInPixels, 0, sizeNowInPixels, 0);
		}

		EmailBillFinalViewModel _dataContext;

		public new EmailBillFinalViewModel DataContext
		{
			get { return _dataContext; }
			// Keeps the model in a field and, once a binding context exists, pushes it there so
			// the bindings read from it.
			set
			{
				_dataContext = value;
				if (BindingContext != null)
				{
					BindingContext.DataContext = value;
				}
			}
		}

		public override void SetContentView(int layoutResID)
		{
			// Inflating through the binding context lets bindings declared in the layout XML
			// attach to the current data context.
			var view = this.BindingInflate(layoutResID, null);
			base.SetContentView (view);
		}

		public new EmailBillFinalViewModel ViewModel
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
