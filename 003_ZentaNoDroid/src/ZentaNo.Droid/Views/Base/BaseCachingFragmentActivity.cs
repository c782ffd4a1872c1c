/*
 * This is the support-library counterpart of the plain base activity. It inflates the subclass
 * layout, installs the toolbar as the support action bar and handles the back button only while
 * the activity is resumed. When the view model is set, it reports analytics and binds the busy
 * HUD, but only for view models deriving from BaseViewModel. Fragment display is forced to replace
 * the current fragment.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.AppCompat;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;
using Toolbar = Android.Support.V7.Widget.Toolbar;

/// <summary>
/// This Activity allows for the use of Support Fragments
/// </summary>
namespace ZentaNo.Droid.Views
{
	public abstract class BaseCachingFragmentActivity<TViewModel> : MvxCachingFragmentCompatActivity<TViewModel> where TViewModel : class, IMvxViewModel
    {
        protected abstract int ContentLayoutId { get; }
        private Toolbar _toolbar;
        private ImageView _navigationBackButton;
        protected virtual bool CanBindHud { get { return true; } }
        private IAnalyticsTracker _analyticsTracker;

        public BindableHUD BindableHUD { get; set; }

        public Toolbar Toolbar => FindElement<Toolbar>(ref _toolbar, Resource.Id.toolbar);
        public ImageView NavigationBackButton => FindElement<ImageView>(ref _navigationBackButton, Resource.Id.back_button);
        
        protected BaseCachingFragmentActivity() : base()
        {
            BindableHUD = new BindableHUD(this);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(ContentLayoutId);

            // Runs after SetContentView so the toolbar lookup can find the inflated view.
            SetSupportActionBar(Toolbar);
        }

		protected override void OnResume()
		{
			base.OnResume();

            if (NavigationBackButton != null)
            {
                // Subscribing here and unsubscribing in OnPause keeps exactly one click handler
                // attached however many times the activity pauses and resumes.
                NavigationBackButton.Click += NavigationBackButton_Click;
            }
        }

		protected override void OnPause()
		{
			base.OnPause();

            if (NavigationBackButton != null)
            {
                NavigationBackButton.Click -= NavigationBackButton_Click;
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

            // A null view model is traced and stops the method before analytics and the HUD
            // binding.
            if (ViewModel == null)
            {
                MvvmCross.Platform.Mvx.Trace("ViewModel is null");

				return;
            }

            // Unlike the plain base activity, a view model that is not a BaseViewModel is traced
            // by its runtime type and returns early, so it gets no HUD binding either.
            if (ViewModel != null && ViewModel is ZentaNo.ViewModels.BaseViewModel)
            {
                string googleAnalyticsTitle = (ViewModel as BaseViewModel).GoogleAnalyticsTitle;
                if (!string.IsNullOrEmpty(googleAnalyticsTitle))
                {
                    AnalyticsTracker.TrackView(googleAnalyticsTitle);
                }
            }
            else
            {
                MvvmCross.Platform.Mvx.Trace(string.Format("ViewModel is not of {0} type, instead {1}", "BaseViewModel", ViewModel.GetType()));

				return;
            }
                
            // True binds the HUD to IsBusy; a subclass that overrides it to false binds the HUD to
            // IsBusyAction instead.
            if (CanBindHud)
            {
                this.AddBindings(new System.Collections.Generic.Dictionary<object, string>() { { BindableHUD, "Visible IsBusy" } });
            }
            else
            {
                this.AddBindings(new System.Collections.Generic.Dictionary<object, string>() { { BindableHUD, "Visible IsBusyAction" } });
            }
        }

        protected override void ShowFragment(string tag, int contentId, Bundle bundle, bool forceAddToBackStack = false, bool forceReplaceFragment = false) {
            // Whatever forceReplaceFragment the caller passes is ignored and true is sent; all
            // other arguments pass through unchanged.
            base.ShowFragment(tag, contentId, bundle, forceAddToBackStack, true);
        }

        private void NavigationBackButton_Click(object sender, System.EventArgs e) {
            // The soft keyboard is hidden before navigating back.
            HideKeyboardHelper.HideKeyboard(this);
            OnBackPressed();
        }

        /// <summary>
        /// Caches the found view in the referenced field; a null result is retried on the next
        /// access.
        /// </summary>
        protected T FindElement<T>(ref T control, int resourceId) where T : View
        {
            return control ?? (control = FindViewById<T>(resourceId));
        }
    }
}
