/*
 * Inflates the layout a subclass supplies, points an optional back button at the back action, and
 * binds the app bar text and logo to the view model's Title. Once the view model is attached, it
 * reports a screen view to an analytics tracker and binds a busy indicator to it. The tracker is
 * resolved from the MvvmCross container on first use and cached. Views are looked up through
 * FindElement, which caches them, so they can only be found after SetContentView has run.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform.Converters;
using ZentaNo.Droid.Controls;
using MvvmCross.Binding.BindingContext;
using ZentaNo.Droid.Converters;
using ZentaNo.ViewModels;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Views
{
	public abstract class BaseActivity<TViewModel> : MvxActivity<TViewModel> where TViewModel : class, IMvxViewModel, ITitleable
	{
		protected abstract int ContentLayoutId { get; }
		private ImageView _navigationBackButton;
		private TextView _appBarText;
		private ImageView _appBarPrirodexLogo;
		private IAnalyticsTracker _analyticsTracker;

		/// <summary>
		/// Picks the view-model property that drives the HUD: IsBusy when true and IsBusyAction
		/// when false.
		/// </summary>
		protected virtual bool CanBindHud { get { return true; } }
		/// <summary>
		/// Read inside OnCreate, so a subclass has to clear it before base.OnCreate runs for the
		/// title bindings to be skipped.
		/// </summary>
		protected bool CanBindTitle { get; set; } = true;

		protected BindableHUD BindableHUD { get; set; }

		public ImageView NavigationBackButton => FindElement<ImageView>(ref _navigationBackButton, Resource.Id.back_button);
		protected TextView AppBarText => FindElement<TextView>(ref _appBarText, Resource.Id.appBarText);
		protected ImageView AppBarPrirodexLogo => FindElement<ImageView>(ref _appBarPrirodexLogo, Resource.Id.telkomlogo);

		protected BaseActivity() : base()
		{
			BindableHUD = new BindableHUD(this);
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// This has to come before the back button lookup and the title bindings, because
			// FindViewById finds nothing until the layout is inflated.
			SetContentView(ContentLayoutId);

			// Layouts without a back_button view skip the icon and the click handler.
			if (NavigationBackButton != null)
			{
				NavigationBackButton.SetImageResource(Resource.Drawable.Back_Orange);
				this.NavigationBackButton.Click += (s, e) =>
				{
					this.OnBackPressed();
				};
			}

			if (CanBindTitle)
			{
				SetupTitleBindings();
			}
		}

		protected override void OnPostCreate(Bundle savedInstanceState)
		{
			base.OnPostCreate(savedInstanceState);
		}

		public IAnalyticsTracker AnalyticsTracker
		{
			get
			{
				return _analyticsTracker ?? (_analyticsTracker = MvvmCross.Platform.Mvx.Resolve<IAnalyticsTracker>());
			}
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();

			// With no view model the method traces and returns, so neither analytics nor the HUD
			// binding is set up.
			if (ViewModel != null)
			{
				string googleAnalyticsTitle = (ViewModel as BaseViewModel).GoogleAnalyticsTitle;
				if (!string.IsNullOrEmpty(googleAnalyticsTitle))
				{
					AnalyticsTracker.TrackView(googleAnalyticsTitle);
				}
			}
			else
			{
				MvvmCross.Platform.Mvx.Trace("ViewModel is null");

				return;
			}

			if (CanBindHud)
			{
				// The binding text makes BindableHUD's Visible property follow the view model's
				// IsBusy.
				this.AddBindings(new System.Collections.Generic.Dictionary<object, string>() { { BindableHUD, "Visible IsBusy" } });
			}
			else
			{
				this.AddBindings(new System.Collections.Generic.Dictionary<object, string>() { { BindableHUD, "Visible IsBusyAction" } });
			}
		}

		void SetupTitleBindings()
		{
			var set = this.CreateBindingSet<BaseActivity<TViewModel>, TViewModel>();

			set.Bind(AppBarText).To(vm => vm.Title).WithConversion(new NavBarTitleVisiblityConverter()).OneWay();
			// The text and the logo are both bound to the same Title, each through its own
			// converter, so the converters decide between them.
			set.Bind(AppBarPrirodexLogo).For(v => v.Visibility).To(vm => vm.Title).WithConversion(new NavBarLogoVisiblityConverter()).OneWay();

			set.Apply();
		}

		/// <summary>
		/// A null lookup result is not stored, so the next access looks the view up again.
		/// </summary>
		protected T FindElement<T>(ref T control, int resourceId) where T : View
		{
			return control ?? (control = FindViewById<T>(resourceId));
		}
	}
}
