// Stand-in for MvvmCross 4.x (MvvmCross.Core.Platform): the setup sequence a platform setup derives from.
// Initialize = InitializePrimary (IoC, first chance, trace, platform services, settings) then InitializeSecondary
// (view model loader, the app: CreateApp and its Initialize, views container, view dispatcher, view model type
// finder, view lookup, last chance). Each step is a virtual hook.
using System.Reflection;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Core.Platform
{
    public abstract class MvxSetup
    {
        private IMvxApplication _application;

        public virtual void Initialize()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        public virtual void InitializePrimary()
        {
            InitializeIoC();
            InitializeFirstChance();
            InitializeDebugServices();
            InitializePlatformServices();
            InitializeSettings();
        }

        /// <summary>
        /// MvvmCross's InitializeSecondary has further steps, such as setting up the plugin
        /// framework, which this stub leaves out.
        /// </summary>
        public virtual void InitializeSecondary()
        {
            InitializeViewModelFramework();
            InitializeApp();
            InitializeViewsContainer();
            InitializeViewDispatcher();
            InitializeViewModelTypeFinder();
            InitializeViewLookup();
            InitializeLastChance();
        }

        protected virtual void InitializeIoC()
        {
            MvxSimpleIoCContainer.Initialize(CreateIocOptions());
        }

        protected virtual IMvxIocOptions CreateIocOptions()
        {
            return new MvxIocOptions();
        }

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeDebugServices()
        {
            Mvx.RegisterSingleton(CreateDebugTrace());
        }

        protected virtual IMvxTrace CreateDebugTrace()
        {
            return new MvxDebugTrace();
        }

        protected virtual void InitializePlatformServices()
        {
        }

        protected virtual void InitializeSettings()
        {
        }

        protected virtual void InitializeViewModelFramework()
        {
            Mvx.RegisterSingleton(CreateViewModelLoader());
        }

        protected virtual IMvxViewModelLoader CreateViewModelLoader()
        {
            return new MvxViewModelLoader();
        }

        protected virtual void InitializeApp()
        {
            _application = CreateApp();
            Mvx.RegisterSingleton(_application);
            _application.Initialize();
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeViewsContainer()
        {
            Mvx.RegisterSingleton(CreateViewsContainer());
        }

        protected virtual IMvxViewsContainer CreateViewsContainer()
        {
            return new MvxViewsContainer();
        }

        protected virtual void InitializeViewDispatcher()
        {
            var dispatcher = CreateViewDispatcher();
            Mvx.RegisterSingleton(dispatcher);
            Mvx.RegisterSingleton<IMvxMainThreadDispatcher>(dispatcher);
        }

        // Without a presenter given here, the dispatcher uses the IMvxViewPresenter registered in the IoC container.
        protected virtual IMvxViewDispatcher CreateViewDispatcher()
        {
            return new MvxViewDispatcher();
        }

        protected virtual void InitializeViewModelTypeFinder()
        {
            var lookup = new MvxViewModelByNameLookup();
            foreach (var assembly in GetViewModelAssemblies())
            {
                lookup.AddAll(assembly);
            }

            Mvx.RegisterSingleton<IMvxViewModelByNameLookup>(lookup);
            Mvx.RegisterSingleton<IMvxViewModelByNameRegistry>(lookup);
            Mvx.RegisterSingleton<IMvxViewModelTypeFinder>(new MvxViewModelViewTypeFinder(lookup, CreateViewToViewModelNaming()));
        }

        protected virtual IMvxNameMapping CreateViewToViewModelNaming()
        {
            return new MvxPostfixAwareViewToViewModelNameMapping("View", "Activity", "Fragment");
        }

        protected virtual void InitializeViewLookup()
        {
            var viewLookup = new MvxViewModelViewLookupBuilder().Build(GetViewAssemblies());
            if (viewLookup != null)
            {
                Mvx.Resolve<IMvxViewsContainer>().AddAll(viewLookup);
            }
        }

        // The app's assembly (where its view models are).
        protected virtual Assembly[] GetViewModelAssemblies()
        {
            var application = _application ?? Mvx.Resolve<IMvxApplication>();
            return new[] { application.GetType().Assembly };
        }

        // The setup's own assembly (where the platform project's views are).
        protected virtual Assembly[] GetViewAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected virtual void InitializeLastChance()
        {
        }
    }
}
