using Android.App;
using Android.Content.PM;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using ZentaNo.Droid.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(
        Name = "zentano.droid.views.GenericContainerAlternativeActivity",
        Theme = "@style/AppTheme",
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.Multiple)]
    //This layout type was used to implement the help 'second-level' menu on the
    //logged in portion of the app. Because of a combination of bugs in MvvmCross
    //and the fragments in those screens, they must be placed on an activity,
    //as an alternative to GenericContainerActivity.
    public class GenericContainerAlternativeActivity
        : BaseCachingFragmentActivity<GenericContainerAlternativeViewModel>, IBackNavigation
    {
        public interface IOnBackPressedListener
        {
            void HandleBackPress();
        }
        protected IOnBackPressedListener _onBackPressedListener = null;

        protected override int ContentLayoutId { get { return Resource.Layout.GenericContainerActivity; } }

        public void SetOnBackPressedListener(IOnBackPressedListener onBackPressedListener)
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
            _onBackPressedListener = null;
            base.OnDestroy();
        }
    }
}
