/*
 * Portrait container activity for screens that switch between a 'nothing found' view and the main
 * content, and lets one registered listener take over the back button. An owner such as a fragment
 * registers through SetOnBackPressedListener. While a listener is set, OnBackPressed calls it
 * instead of the default back handling. Clearing the listener, or destroying the activity,
 * restores the default.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using ZentaNo.Droid.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(
        Name = "zentano.droid.views.GenericContainerActivity",
        Theme = "@style/AppTheme",
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.Multiple)]
    //This layout type is used when a screen has 2 mutually-exclusive 
    //'Nothing found' and 'Main content' views
    public class GenericContainerActivity
        : BaseCachingFragmentActivity<GenericContainerViewModel>, IBackNavigation
    {
        public interface IOnBackPressedListener
        {
            void HandleBackPress();
        }
        /// <summary>
        /// Holds at most one listener, and a new registration replaces the previous one.
        /// </summary>
        protected IOnBackPressedListener _onBackPressedListener = null;

        protected override int ContentLayoutId { get { return Resource.Layout.GenericContainerActivity; } }

        public void SetOnBackPressedListener(IOnBackPressedListener onBackPressedListener)
        {
            _onBackPressedListener = onBackPressedListener;
        }
        public void ClearOnBackPressedListener()
        {
            _onBackPressedListener = null;
        }

        public override void OnBackPressed()
        {
            if (_onBackPressedListener != null)
            {
                _onBackPressedListener.HandleBackPress();
            }
            else
                base.OnBackPressed();
        }

        protected override void OnDestroy()
        {
            // Dropped before base teardown so the activity no longer references the listener.
            _onBackPressedListener = null;
            base.OnDestroy();
        }
    }
}
