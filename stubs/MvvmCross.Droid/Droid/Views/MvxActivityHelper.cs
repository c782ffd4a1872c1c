// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): what every MvvmCross activity does around Android's lifecycle
// (the event-source adapters of MvvmCross): before OnCreate its inflater gets the MvvmCross view factory; after it
// the setup is made sure of and the view model is loaded from the Intent (unless one is set already); on destroy its
// bindings are cleared.
using System;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Binding.Droid.Binders;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;

namespace MvvmCross.Droid.Views
{
    internal static class MvxActivityHelper
    {
        // An MvvmCross activity's OnCreate around Android's (baseOnCreate): before it the inflater gets the MvvmCross view
        // factory (and a support activity its support fragment manager, which then follows the activity's lifecycle
        // from the start); after it the setup is made sure of and, when loadViewModel, the view model is loaded.
        public static void OnCreate<TActivity>(TActivity activity, Bundle bundle, Action<Bundle> baseOnCreate, bool loadViewModel = true)
            where TActivity : Activity, IMvxAndroidView
        {
            MvxLayoutInflaterFactory.Install(activity.LayoutInflater);
            (activity as FragmentActivity)?.SupportFragmentManager.ToString();
            baseOnCreate(bundle);
            if (!loadViewModel)
            {
                return;
            }

            MvxAndroidSetupSingleton.EnsureSingletonAvailable(activity.ApplicationContext).EnsureInitialized();
            if (activity.ViewModel != null)
            {
                return;
            }

            var loader = Mvx.Resolve<IMvxAndroidViewModelLoader>();
            activity.ViewModel = loader.Load(activity.Intent, null, ViewModelTypeOf(activity.GetType()));
        }

        public static void OnDestroy(IMvxAndroidView view, Action baseOnDestroy)
        {
            baseOnDestroy();
            view.BindingContext?.ClearAllBindings();
        }

        // The view model type of a view: as the view type finder says, else its ViewModel property's concrete type.
        public static Type ViewModelTypeOf(Type viewType)
        {
            IMvxViewModelTypeFinder finder;
            var found = Mvx.TryResolve(out finder) ? finder.FindTypeOrNull(viewType) : null;
            if (found != null)
            {
                return found;
            }

            var property = viewType.GetProperty("ViewModel", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance
                                                             | System.Reflection.BindingFlags.DeclaredOnly)
                           ?? viewType.GetProperty("ViewModel");
            var type = property?.PropertyType;
            return type != null && type.IsClass && !type.IsAbstract && typeof(IMvxViewModel).IsAssignableFrom(type) ? type : null;
        }
    }
}
