/*
 * These tests check the core App start-up without the Android side. A fresh MvvmCross container
 * gets a dispatcher that records requests, then App.Initialize runs. Reflection over the core
 * assembly then requires that every core-assembly interface of each concrete class named as a
 * Service or Manager can be resolved. Finally the app start must show SplashLoaderViewModel.
 */
using System;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using Xunit;
using ZentaNo.Enumerations;
using ZentaNo.ViewModels;

namespace ZentaNo.Tests
{
    public class AppStartTests
    {
        /// <summary>
        /// Keeps the last shown request and runs main-thread actions at once, so what Start shows
        /// can be checked synchronously.
        /// </summary>
        class RecordingDispatcher : IMvxViewDispatcher
        {
            public MvxViewModelRequest Shown;
            public bool ShowViewModel(MvxViewModelRequest request) { Shown = request; return true; }
            public bool ChangePresentation(MvxPresentationHint hint) => true;
            public bool RequestMainThreadAction(Action action, bool maskExceptions = true) { action(); return true; }
        }

        [Fact]
        public void InitializeRegistersEveryServiceAndManagerAndStartsAtTheSplashLoader()
        {
            MvxSimpleIoCContainer.Initialize();
            var dispatcher = new RecordingDispatcher();
            Mvx.RegisterSingleton<IMvxViewDispatcher>(dispatcher);

            new App(OS.Android).Initialize();

            var core = typeof(App).Assembly;
            var registered = core.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && (t.Name.EndsWith("Service") || t.Name.EndsWith("Manager")))
                .SelectMany(t => t.GetInterfaces().Where(i => i.Assembly == core))
                .ToList();
            // This fails if the reflection query found nothing, which would otherwise let
            // Assert.All pass with no checks.
            Assert.Contains(typeof(Managers.ISettingsManager), registered);
            Assert.All(registered, i => Assert.True(Mvx.CanResolve(i), i.Name + " is not registered"));

            Mvx.Resolve<IMvxAppStart>().Start();
            Assert.Equal(typeof(SplashLoaderViewModel), dispatcher.Shown.ViewModelType);
        }
    }
}
