/*
 * Runs the Android setup the way the splash screen would, then checks that the app start, the
 * custom presenter and the platform services resolve from Mvx. Tests in this assembly run one at a
 * time.
 */
using System.Net.Http;
using Android.App;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using Xunit;
using ZentaNo.Droid;
using ZentaNo.Droid.Presenter;
using ZentaNo.Interfaces;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZentaNo.Tests
{
    public class SetupTests
    {
        [Fact]
        public void SetupCreatesTheAppAndRegistersThePlatformServicesAndThePresenter()
        {
            // Resetting the activity host and clearing the setup singleton makes setup run again
            // from scratch, not reuse an earlier test's setup.
            ActivityHost.Reset();
            MvxAndroidSetupSingleton.ClearSingleton();
            ActivityHost.AppAssembly = typeof(Resource).Assembly;

            // As MvxSplashScreenActivity runs it.
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ActivityHost.Application).EnsureInitialized();

            Assert.True(Mvx.CanResolve<IMvxAppStart>());
            Assert.IsType<PrirodexPresenter>(Mvx.Resolve<IMvxViewPresenter>());
            Assert.True(Mvx.Resolve<IConnectivityService>().IsConnected);
            Assert.NotNull(Mvx.Resolve<IDeviceInfoService>().AppVersion);
            Assert.NotNull(Mvx.Resolve<IAnalyticsTracker>());
            Assert.NotNull(Mvx.Resolve<IModalPopup>());
            // The HTTP client must supply a usable HttpMessageHandler for a cookie container.
            Assert.IsAssignableFrom<HttpMessageHandler>(Mvx.Resolve<IModernHttpClient>().GetNativeHandler(new System.Net.CookieContainer()));
        }
    }
}
