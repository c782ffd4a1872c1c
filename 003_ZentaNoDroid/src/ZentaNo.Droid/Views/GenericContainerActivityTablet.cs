/*
 * Landscape tablet container that reuses the phone container layout and lets one registered
 * listener intercept the back button. When no listener is set, default back handling runs. The
 * window pans rather than resizes for the soft keyboard.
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
        Name = "zentano.droid.views.GenericContainerActivityTablet",
        Theme = "@style/AppTheme",
        WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.UserLandscape)]
    public class GenericContainerActivityTablet
        : BaseCachingFragmentActivity<GenericContainerViewModel>, IBackNavigation
    {
        public interface OnBackPressedListener
        {
            void HandleBackPress();
        }
        protected OnBackPressedListener _onBackPressedListener = null;

        protected override int ContentLayoutId { get { return Resource.Layout.GenericContainerActivity; } }

        /// <summary>
        /// Replaces any earlier listener. There is no separate clear method, so passing null is how
        /// default back handling is restored.
        /// </summary>
        public void SetOnBackPressedListener(OnBackPressedListener onBackPressedListener)
        {
            _onBackPressedListener = onBackPressedListener;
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
            // Releases the listener reference before base teardown.
            _onBackPressedListener = null;
            base.OnDestroy();
        }
    }
}
