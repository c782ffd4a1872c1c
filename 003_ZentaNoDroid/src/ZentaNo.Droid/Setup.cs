/*
 * Configures the MvvmCross Android startup: the framework calls these overrides to create the
 * shared app, fill the IoC container with platform services, register custom binding targets, and
 * tell layout inflation where to find custom controls. Services in InitializeSettings are built at
 * once, while those in InitializeLastChance are registered as factories. The presenter and the
 * view model type finder each read the isTablet boolean resource, so both see the same device
 * type. InitializeViewLookup and InitializeViewModelTypeFinder do not call their base versions;
 * they build and register the lookups themselves.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZentaNo.Droid.Bindings;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Plugins;
using ZentaNo.Droid.Presenter;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Shared.Presenter;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.IoC;
using ZentaNo.Droid.Implementations;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using MvvmCross.Platform.Platform;
using MvvmCross.Binding;
using ZentaNo.Enumerations;
using Newtonsoft.Json;
using Akavache;
namespace ZentaNo.Droid
{
    /// <summary>
    /// Setup.
    /// </summary>
    public class Setup : MvxAppCompatSetup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ZentaNo.Droid.Setup"/> class.
        /// </summary>
        /// <param name="applicationContext">Application context.</param>
        public Setup(Context applicationContext) : base(applicationContext)
        {
            //Set application name :For Akavache
            BlobCache.ApplicationName = "PrirodexApp";
        }
        /// <summary>
        /// Creates the app.
        /// </summary>
        /// <returns>The app.</returns>
        protected override IMvxApplication CreateApp()
        {
            // The shared App receives the platform value, so shared code can branch on it without
            // referring to Android types.
            return new App(OS.Android);
        }
    
        /// <summary>
        /// Creates the debug trace.
        /// </summary>
        /// <returns>The debug trace.</returns>
        protected override IMvxTrace CreateDebugTrace()
        {
            return new DebugTrace();
        }

        /// <summary>
        /// Fills the target factories.
        /// </summary>
        /// <param name="registry">Registry.</param>
        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Each entry maps a binding target name used in layouts to a factory that wraps the
            // view. One name can mean different bindings on different view types: "Error" on
            // PrirodexValidateEditText and on TDropDown, and "SelectedIndex" on RadioGroup and on
            // TTabLayout.
            registry.RegisterCustomBindingFactory<EditText>("FocusChange", view => new FocusChangeActionBinding(view));
            registry.RegisterCustomBindingFactory<PrirodexValidateEditText>("Error", textField => new TValidateEditTextErrorTargetBinding(textField));
            registry.RegisterCustomBindingFactory<PrirodexValidateEditText>("Text", textField => new TValidateEditTextTextTargetBinding(textField));
            registry.RegisterCustomBindingFactory<EditText>("ImeAction", view => new EditTextImeActionBinding(view));
            registry.RegisterCustomBindingFactory<RadioGroup>("SelectedIndex", radioGroup => new RadioGroupSelectedIndexBinding(radioGroup));
            registry.RegisterCustomBindingFactory<EditText>("LossFocusChange", view => new LossFocusChangeTargetBinding(view));
            registry.RegisterCustomBindingFactory<TextView>("StyledText", view => new StyledTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<RelativeLayout>("InboxArchiveModel", view => new InboxArchiveModelTargetBinding(view));
            registry.RegisterCustomBindingFactory<TDropDown>("SelectedItem", dropDown => new TDropDownSelectItemTargetBinding(dropDown));
            registry.RegisterCustomBindingFactory<TDropDown>("Error", dropDown => new TDropDownErrorTargetBinding(dropDown));
            // "Enable" is registered for every LinearLayout, not only tab views, so any
            // LinearLayout that binds Enable gets this binding.
            registry.RegisterCustomBindingFactory<LinearLayout>("Enable", tabLayoutTab => new TTabLayoutEnableTargetBinding(tabLayoutTab));
            registry.RegisterCustomBindingFactory<TTabLayout>("SelectedIndex", tabLayout => new TTabLayoutSelectTargetBinding(tabLayout));
            // The base call adds the framework's default target factories alongside the custom
            // ones above.
            base.FillTargetFactories(registry);
        }

        /// <summary>
        /// Gets the android view assemblies.
        /// </summary>
        protected override IEnumerable<Assembly> AndroidViewAssemblies
        {
            get
            {
                // Copying the base list keeps the default view assemblies. The added assemblies
                // let layout inflation resolve design-support, AppCompat Toolbar, RecyclerView and
                // spinner types. A new list is built on every read of this property.
                var list = new List<System.Reflection.Assembly>(base.AndroidViewAssemblies);
                list.Add(typeof(FloatingActionButton).Assembly);
                list.Add(typeof(Android.Support.V7.Widget.Toolbar).Assembly);
                list.Add(typeof(NavigationView).Assembly);
                list.Add(typeof(MvxRecyclerView).Assembly);
                list.Add(typeof(MvxAppCompatSpinner).Assembly);
                return list;
            }
        }

        /// <summary>
        /// Creates the view presenter.
        /// </summary>
        /// <returns>The view presenter.</returns>
        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
           
            // The flag comes from a boolean resource, so its value can differ by device
            // configuration without any code change.
            bool isTablet = ApplicationContext.Resources.GetBoolean(Resource.Boolean.isTablet);
            var presenter = new PrirodexPresenter(this.AndroidViewAssemblies, isTablet);
            // The same instance is registered so other code can resolve the presenter from the
            // container; the returned value is what the base setup uses.
            Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            return presenter;
        }

        /// <summary>
        /// Initializes the settings.
        /// </summary>
        protected override void InitializeSettings()
        {
            // The base settings run first. The four services below are then constructed
            // immediately and registered as singletons.
            base.InitializeSettings();
            Mvx.RegisterSingleton<IUserSettings>(new UserSettings());
            Mvx.RegisterSingleton<IEmailInteraction>(new EmailInteraction());
            Mvx.RegisterSingleton<IPhoneInteraction>(new PhoneInteraction());
            Mvx.RegisterSingleton<INativeBrowser>(new NativeBrowser());
        }

        /// <summary>
        /// Creates the ioc options.
        /// </summary>
        /// <returns>The ioc options.</returns>
        protected override IMvxIocOptions CreateIocOptions()
        {
            // With MvxInject, the container injects only properties marked with the MvxInject
            // attribute when it constructs objects.
            return new MvxIocOptions()
            {
                PropertyInjectorOptions = MvxPropertyInjectorOptions.MvxInject
            };
        }

        /// <summary>
        /// Initializes the last chance.
        /// </summary>
        protected override void InitializeLastChance()
        {
            // These registrations take factory delegates, so each service is created the first
            // time it is resolved, not during setup.
            base.InitializeLastChance();
            Mvx.RegisterSingleton(() => new ConnectivityService() as IConnectivityService);
            Mvx.RegisterSingleton(() => new ModalPopup() as IModalPopup);
            Mvx.RegisterSingleton(() => new Plugins.ModernHttpClient() as IModernHttpClient);
            Mvx.RegisterSingleton(() => new DeviceInfoService() as IDeviceInfoService);
            Mvx.RegisterSingleton(() => new AnalyticsTracker() as IAnalyticsTracker);
        }

        /// <summary>
        /// Gets the view namespace abbreviations.
        /// </summary>
        protected override IDictionary<string, string> ViewNamespaceAbbreviations
        {
            get
            {
                // The "custom" abbreviation lets layouts use a short prefix for types in
                // ZentaNo.Droid.Controls. The copy keeps the base abbreviations; if "custom"
                // already exists, the indexer overwrites it instead of throwing.
                return new Dictionary<string, string>(base.ViewNamespaceAbbreviations)
                {
                    ["custom"] = "ZentaNo.Droid.Controls"
                };
            }
        }

        protected override IEnumerable<string> ViewNamespaces
        {
            get
            {
                // Adding the controls namespace lets layouts name those controls without writing
                // their full namespace.
                var list = new List<string>(base.ViewNamespaces);
                list.Add("ZentaNo.Droid.Controls");
                return list;
            }
        }

        protected override void InitializeViewLookup()
        {
            // This builds the view-to-view-model map directly from the view assemblies instead of
            // calling the base version.
            var viewAssemblies = GetViewAssemblies();
            var viewModelViewLookup = new MvxViewModelViewLookupBuilder();

            var viewLookup = viewModelViewLookup.Build(viewAssemblies);
            // A null result means no lookup was built. Setup then returns without touching the
            // views container or throwing.
            if (viewLookup == null)
            {
                return;
            }

            var container = Mvx.Resolve<IMvxViewsContainer>();
            container.AddAll(viewLookup);
        }

        protected override void InitializeViewModelTypeFinder()
        {
            var lookup = new MvxViewModelByNameLookup();

            // Every view model type in each assembly is added, so a view model in an assembly left
            // out of GetViewModelAssemblies cannot be found by name.
            foreach (var assembly in GetViewModelAssemblies())
            {
                lookup.AddAll(assembly);
            }

            // One lookup object is registered under both interfaces. Names added through the
            // registry are then visible to anything that resolves the lookup.
            Mvx.RegisterSingleton<IMvxViewModelByNameLookup>(lookup);
            Mvx.RegisterSingleton<IMvxViewModelByNameRegistry>(lookup);


            var viewToViewModelNaming = CreateViewToViewModelNaming();
            // This reads the same resource as CreateViewPresenter, so the type finder and the
            // presenter agree on whether the device is a tablet.
            var isTablet = ApplicationContext.Resources.GetBoolean(Droid.Resource.Boolean.isTablet);
            var viewModelTypeFinder = new PrirodexViewModelViewTypeFinder(lookup,
                                                                        viewToViewModelNaming,
                                                                        isTablet);
            // Because the base method is not called, this registration replaces the framework's
            // default view model type finder.
            Mvx.RegisterSingleton<IMvxViewModelTypeFinder>(viewModelTypeFinder);
        }
    }
}
