// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Platform): the setup of an Android app, over the core MvxSetup sequence.
// Platform services: IMvxAndroidCurrentTopActivity and the Android IMvxNativeVisibility. The views container is the
// Android one (also IMvxAndroidViewModelRequestTranslator and IMvxAndroidViewModelLoader). The view dispatcher runs on
// the UI thread and presents through CreateViewPresenter's presenter (registered as IMvxAndroidViewPresenter and
// IMvxViewPresenter). Last chance: the bindings (MvxAndroidBindingBuilder with FillTargetFactories,
// FillValueConverters: every converter class of the app's assemblies, FillBindingNames) and the layout view type
// resolver (AndroidViewAssemblies, ViewNamespaces, ViewNamespaceAbbreviations).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Droid;
using MvvmCross.Binding.Droid.Binders;
using MvvmCross.Core.Platform;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Plugins.Visibility;
using MvvmCross.Plugins.Visibility.Droid;

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        private readonly Context _applicationContext;

        protected MvxAndroidSetup(Context applicationContext)
        {
            _applicationContext = applicationContext;
        }

        protected Context ApplicationContext => _applicationContext;

        protected virtual IEnumerable<Assembly> AndroidViewAssemblies =>
            new[] { typeof(View).Assembly, typeof(MvxAndroidSetup).Assembly, GetType().Assembly };

        protected virtual IEnumerable<string> ViewNamespaces => MvxViewTypeResolver.DefaultViewNamespaces;

        protected virtual IDictionary<string, string> ViewNamespaceAbbreviations => MvxViewTypeResolver.DefaultAbbreviations();

        // The assemblies whose converter classes are registered by name: the views' and the view models'.
        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => GetViewAssemblies().Concat(GetViewModelAssemblies()).Distinct();

        protected override void InitializePlatformServices()
        {
            base.InitializePlatformServices();
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
            Mvx.RegisterSingleton<IMvxNativeVisibility>(new MvxDroidVisibility());
        }

        protected override IMvxViewsContainer CreateViewsContainer()
        {
            return new MvxAndroidViewsContainer(_applicationContext);
        }

        protected override void InitializeViewsContainer()
        {
            var container = CreateViewsContainer();
            Mvx.RegisterSingleton(container);
            var translator = container as IMvxAndroidViewModelRequestTranslator;
            if (translator != null)
            {
                Mvx.RegisterSingleton(translator);
            }

            var loader = container as IMvxAndroidViewModelLoader;
            if (loader != null)
            {
                Mvx.RegisterSingleton(loader);
            }
        }

        protected override IMvxViewDispatcher CreateViewDispatcher()
        {
            var presenter = CreateViewPresenter();
            Mvx.RegisterSingleton(presenter);
            Mvx.RegisterSingleton<IMvxViewPresenter>(presenter);
            return new MvxAndroidViewDispatcher(presenter);
        }

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxAndroidViewPresenter();
        }

        protected override void InitializeLastChance()
        {
            InitializeBindingBuilder();
            InitializeViewTypeResolver();
            base.InitializeLastChance();
        }

        protected virtual void InitializeBindingBuilder()
        {
            CreateBindingBuilder().DoRegistration();
        }

        protected virtual MvxBindingBuilder CreateBindingBuilder()
        {
            return new MvxAndroidBindingBuilder(FillTargetFactories, FillValueConverters, FillBindingNames);
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            foreach (var assembly in ValueConverterAssemblies)
            {
                registry.AddOrOverwriteFrom(assembly);
            }
        }

        protected virtual void FillBindingNames(IMvxBindingNameRegistry registry)
        {
        }

        protected virtual void InitializeViewTypeResolver()
        {
            Mvx.RegisterSingleton<IMvxViewTypeResolver>(
                new MvxViewTypeResolver(AndroidViewAssemblies, ViewNamespaces, ViewNamespaceAbbreviations));
        }
    }
}
