/*
 * A base for MvvmCross fragments. The non-generic OnCreateView inflates the layout named by
 * FragmentId with bindings, binds the busy HUD, and then calls the BindProperties hook. The
 * generic subclass then logs the screen to Firebase and binds the hosting Activity's app bar title
 * and logo to the view model's Title. App bar views are looked up on the Activity and cached in
 * fields. When a view model is set, a page view is sent to a lazily resolved IAnalyticsTracker.
 */
using System.Linq.Expressions;

using Android.OS;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform.Platform;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Platform;
using ZentaNo.ViewModels;
using MvvmCross.Core.ViewModels;
using ZentaNo.Interfaces;
using System.Collections.Generic;
using MvvmCross.Droid.Support.V4;
using ZentaNo.Droid.Interfaces;
using ZentaNo.Droid.Helpers;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Converters;
using ZentaNo.Helpers;
using MvvmCross.Platform;
using Firebase.Analytics;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// This typed layer runs after the untyped base has built the view. It needs ITitleable so that
    /// Title can be bound into the app bar.
    /// </summary>
    public abstract class BaseFragment<TViewModel>
        : BaseFragment
        where TViewModel : class, IMvxViewModel, ITitleable
    {
        private FirebaseAnalytics firebaseAnalytics;
        /// <summary>
        /// Hides the base ViewModel behind a typed cast. The getter throws if the base holds a view
        /// model of another type.
        /// </summary>
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
        /// <summary>
        /// Subclasses set this to false before OnCreateView runs to leave the shared app bar title
        /// unbound.
        /// </summary>
        protected bool CanBindTitle { get; set; } = true;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call inflates FragmentView and adds the HUD binding first, so the title
            // bindings below join the same binding context afterwards.
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            firebaseAnalytics = FirebaseAnalytics.GetInstance(Activity);
            // The screen is named by the runtime type's full name, so each subclass is logged
            // under its own name.
            firebaseAnalytics.SetCurrentScreen(Activity, GetType().ToString(), "Fragment");
            if (CanBindTitle)
            {
                var set = this.CreateBindingSet<BaseFragment<TViewModel>, TViewModel>();
                // AppBarText belongs to the Activity, not this fragment, so every fragment in the
                // Activity binds the same title view.
                set.Bind(AppBarText).To(vm => vm.Title).WithConversion(new NavBarTitleVisiblityConverter()).OneWay();
                // The lookup returns null when the Activity layout has no logo view, and a null
                // result is not cached, so the lookup is repeated on each access.
                if (AppBarPrirodexLogo != null)
                {
                    set.Bind(AppBarPrirodexLogo).For(c => c.Visibility).To(vm => vm.Title).WithConversion(new NavBarLogoVisiblityConverter()).OneWay();
                }
                // No binding takes effect until Apply is called.
                set.Apply();
            }
            return view;
        }
    }

    public abstract class BaseFragment
        : MvxFragment
    {
        /// <summary>
        /// Each of these fields is filled on the first successful lookup through
        /// FindElementActivity.
        /// </summary>
        private TextView _appBarText;
        private ImageView _appBarPrirodexLogo;
        private TextView _appBarVersion;

        /// <summary>
        /// This field is resolved from the Mvx container on first access and reused afterwards.
        /// </summary>
        private IAnalyticsTracker _analyticsTracker;

        /// <summary>
        /// This is the layout resource that OnCreateView inflates into FragmentView.
        /// </summary>
        protected abstract int FragmentId { get; }
        /// <summary>
        /// When true, the HUD follows IsBusy. When false, it follows IsBusyAction.
        /// </summary>
        protected virtual bool CanBindHud => true;

        protected BindableHUD BindableHUD { get; set; }
        protected TextView AppBarText { get { return FindElementActivity<TextView>(ref _appBarText, Resource.Id.appBarText); } }
        protected ImageView AppBarPrirodexLogo { get { return FindElementActivity<ImageView>(ref _appBarPrirodexLogo, Resource.Id.prirodexLogo); } }
        protected TextView AppBarVersion { get { return FindElementActivity<TextView>(ref _appBarVersion, Resource.Id.appVersion); } }

        public IAnalyticsTracker AnalyticsTracker
        {
            get { return _analyticsTracker ?? (_analyticsTracker = Mvx.Resolve<IAnalyticsTracker>()); }
        }

        protected View FragmentView { get; set; }

        protected BaseFragment()
        {
            // The HUD exists before any view does. OnCreateView binds its Visible property to the
            // view model.
            BindableHUD = new BindableHUD(null);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded. FragmentView becomes the returned view.
            base.OnCreateView(inflater, container, savedInstanceState);

            // BindingInflate attaches the layout's bindings to this fragment's binding context.
            // The null parent means the view is not attached here.
            FragmentView = this.BindingInflate(FragmentId, null);

            // Set default navigation back button image
            (Activity as IBackNavigation)?.NavigationBackButton.SetImageResource(Resource.Drawable.back_green);

            if (CanBindHud)
            {
                this.AddBindings(new Dictionary<object, string>
                { { BindableHUD, "Visible IsBusy" } });
            }
            else
            {
                this.AddBindings(new Dictionary<object, string>
                { { BindableHUD, "Visible IsBusyAction" } });
            }

            // This hook runs after inflation and HUD binding, so overrides can look up views with
            // FindElementFragment.
            BindProperties();

            return FragmentView;
        }

        protected virtual void BindProperties()
        {
        }

        public override void OnViewModelSet()
        {
            base.OnViewModelSet();

            if (ViewModel != null)
            {
                // This hard cast throws when the view model is not a BaseViewModel. An empty title
                // sends nothing.
                var trackingTitle = ((BaseViewModel)ViewModel).GoogleAnalyticsTitle;

                if (!string.IsNullOrEmpty(trackingTitle))
                {
                    AnalyticsTracker.TrackView(trackingTitle);
                }
            }
            else
            {
                Mvx.Trace("ViewModel is null for tracking with analytics");
            }
        }

        private static void SetAppVersionLabel(TextView appVersionLabel)
        {
            if (appVersionLabel != null)
            {
                var deviceInfoService = Mvx.Resolve<IDeviceInfoService>();
            }
        }

        //http://stackoverflow.com/questions/2923534/getting-view-from-its-id-in-a-different-java-class
        //http://stackoverflow.com/questions/10210842/viewbinder-inside-a-custom-listadapter
        //http://stackoverflow.com/questions/13932825/why-must-findviewbyid-be-performed-by-a-view/
        //http://stackoverflow.com/questions/13861950/use-findviewbyid-in-activity-to-find-view-from-fragment-attached-to-activity-but
        protected T FindElementActivity<T>(ref T control, int resourceId) where T : View
        {
            // The ref field caches the first non-null result, so later calls skip FindViewById.
            return control ?? (control = Activity.FindViewById<T>(resourceId));
        }

        protected T FindElementFragment<T>(ref T control, int resourceId) where T : View
        {
            // This works only after OnCreateView has set FragmentView, since it searches the
            // fragment's own layout.
            return control ?? (control = FragmentView.FindViewById<T>(resourceId));
        }

        /// <summary>
        /// Layout ids of the left (navigation) and right (content) frames used by the tablet
        /// fragments.
        /// </summary>
        protected int NavigationFrame { get { return Resource.Id.lhsFrame; } }
        protected int ContentFrame { get { return Resource.Id.rhsFrame; } }
    }
}
