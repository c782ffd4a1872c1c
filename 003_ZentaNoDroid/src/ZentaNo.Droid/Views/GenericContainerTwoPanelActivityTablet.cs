/*
 * Landscape tablet container whose layout splits a left navigation panel from a right content
 * panel. It has the same single-listener back override as the other containers. The soft keyboard
 * neither pans nor resizes the window.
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
        Name = "zentano.droid.views.GenericContainerTwoPanelActivityTablet",
        Theme = "@style/AppTheme",
        WindowSoftInputMode = SoftInput.AdjustNothing | SoftInput.StateHidden,
        ScreenOrientation = 
ScreenOrientation.UserLandscape)]
    //This layout type should be used for Tablet layout screens that split a navigation section 
    //'(left hand side)' and a content section (right hand side)
    public class GenericContainerTwoPanelActivityTablet
        : BaseCachingFragmentActivity<GenericContainerTwoPanelViewModel>, IBackNavigation
    {
        public interface IOnBackPressedListener
        {
            void HandleBackPress();
        }
        protected IOnBackPressedListener _onBackPressedListener = null;

        /// <summary>
        /// Uses its own two-panel layout rather than the single-frame GenericContainerActivity
        /// layout.
        /// </summary>
        protected override int ContentLayoutId { get { return Resource.Layout.GenericContainerTwoPanelActivity; } }

        public void SetOnBackPressedListener(IOnBackPressedListener onBackPressedListener)
        {
            _onBackPressedListener = onBackPressedListener;
        }

        /// <summary>
        /// While a listener is set it alone handles back; the default back handling runs only when
        /// none is registered.
        /// </summary>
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
            // Releases the listener before base teardown.
            _onBackPressedListener = null;
            base.OnDestroy();
        }
    }
}
