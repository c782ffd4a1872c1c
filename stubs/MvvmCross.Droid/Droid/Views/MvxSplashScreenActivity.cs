// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): the launcher activity. In OnCreate it runs the app's Setup
// (MvxAndroidSetupSingleton: the class named Setup deriving from MvxAndroidSetup, made with the application context);
// once resumed it starts the app (IMvxAppStart.Start, which shows the first view model). It has no view model itself.
using Android.OS;
using Android.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;

namespace MvvmCross.Droid.Views
{
    public abstract class MvxSplashScreenActivity : MvxActivity
    {
        protected const int NoContent = 0;

        private readonly int _resourceId;
        private bool _started;

        protected MvxSplashScreenActivity(int resourceId = NoContent)
        {
            _resourceId = resourceId;
        }

        internal override bool LoadsViewModel => false;

        protected override void OnCreate(Bundle bundle)
        {
            RequestWindowFeature(WindowFeatures.NoTitle);
            base.OnCreate(null);
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            if (_resourceId != NoContent)
            {
                SetContentView(_resourceId);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!_started)
            {
                _started = true;
                TriggerFirstNavigate();
            }
        }

        protected virtual void TriggerFirstNavigate()
        {
            Mvx.Resolve<IMvxAppStart>().Start();
        }
    }
}
