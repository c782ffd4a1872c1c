/*
 * Landscape tablet activity that hosts cached task fragments for TaskGenericContainerViewModel. A
 * fragment can register a listener that takes over the Back button. For on-net users, the activity
 * changes fragment creation so that the search results page is not pushed on the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using ZentaNo.ViewModels;
using MvvmCross.Droid.Shared.Caching;
using MvvmCross.Binding.BindingContext;
using ZentaNo.Droid.Controls;
using Android.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Interfaces;
using Android.Views.InputMethods;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Support.V7.App;

namespace ZentaNo.Droid.Views
{
    #region (base class)
    /// <summary>
    /// UserLandscape allows either landscape direction; Multiple lets each launch create a new
    /// instance; AdjustPan pans the content instead of resizing it when the keyboard opens.
    /// </summary>
    [Activity(Theme = "@style/AppTheme"
        , WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden
        , ScreenOrientation = Android.Content.PM.ScreenOrientation.UserLandscape
        , LaunchMode = Android.Content.PM.LaunchMode.Multiple)]

    [Register("zentano.droid.views.TaskGenericContainerActivityTablet")]
    public class TaskGenericContainerActivityTablet : BaseCachingFragmentActivity<TaskGenericContainerViewModel>, IBackNavigation
    {
        /// <summary>
        /// Implemented by whoever wants to replace the default Back behaviour while registered.
        /// </summary>
        public interface IOnBackPressedListener
        {
            void HandleBackPress();
        }

        /// <summary>
        /// At most one listener; registering a new one replaces the old one, and passing null
        /// restores default Back handling.
        /// </summary>
        protected IOnBackPressedListener _onBackPressedListener;

        protected override int ContentLayoutId
        {
            get { return Resource.Layout.maingeneric; }
        }

        public void SetOnBackPressedListener(IOnBackPressedListener onBackPressedListener)
        {
            _onBackPressedListener = onBackPressedListener;
        }

        /// <summary>
        /// When a listener is set, only it runs and base.OnBackPressed is skipped, so the listener
        /// must do any navigation or finishing itself.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_onBackPressedListener != null)
            {
                _onBackPressedListener.HandleBackPress();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected override void OnDestroy()
        {
            // Released before base teardown so the destroyed activity no longer references the
            // listener.
            _onBackPressedListener = null;
            base.OnDestroy();
        }

        #region public override methods

        public override void OnFragmentCreated(IMvxCachedFragmentInfo fragmentInfo, Android.Support.V4.App.FragmentTransaction transaction)
        {
            if (ViewModel.IsOnnet)
            {
                //Hide Back Icon button on the first page for Onnet Users
                if (fragmentInfo.FragmentType == typeof(TrackSearchResultsFragmentTablet))
                {
                    // This flag must change before the info is handed to the base call below.
                    // Otherwise the results page would go on the back stack and show a Back icon.
                    fragmentInfo.AddToBackStack = false;
                }
            }
            base.OnFragmentChanging(fragmentInfo, transaction);
        }
        #endregion
    }
    #endregion
}
