// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Platform): the one setup of the app process. It finds the app's setup
// class (named Setup, deriving from MvxAndroidSetup, in a loaded assembly), makes it with the application context,
// and runs its Initialize once. ClearSingleton forgets it, so that a host starting the app again in the same process
// (tests, the device stand-in) gets a fresh setup, as a new Android process would.
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Droid.Platform
{
    public class MvxAndroidSetupSingleton
    {
        private static readonly object _lock = new object();
        private static MvxAndroidSetupSingleton _instance;
        private bool _initialized;

        private MvxAndroidSetupSingleton(MvxAndroidSetup setup)
        {
            Setup = setup;
        }

        public MvxAndroidSetup Setup { get; private set; }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (_lock)
            {
                return _instance ?? (_instance = new MvxAndroidSetupSingleton(CreateSetup(applicationContext)));
            }
        }

        public static void ClearSingleton()
        {
            lock (_lock)
            {
                _instance = null;
            }
        }

        public void EnsureInitialized()
        {
            lock (_lock)
            {
                if (_initialized)
                {
                    return;
                }

                _initialized = true;
                Setup.Initialize();
            }
        }

        private static MvxAndroidSetup CreateSetup(Context applicationContext)
        {
            var setupTypes = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(TypesOf)
                .Where(t => t.Name == "Setup" && !t.IsAbstract && typeof(MvxAndroidSetup).IsAssignableFrom(t))
                .ToList();
            if (setupTypes.Count == 0)
            {
                throw new MvxException("No Setup class deriving from MvxAndroidSetup is loaded");
            }

            if (setupTypes.Count > 1)
            {
                throw new MvxException("More than one Setup class is loaded: {0}", string.Join(", ", setupTypes.Select(t => t.FullName)));
            }

            try
            {
                return (MvxAndroidSetup)Activator.CreateInstance(setupTypes[0], applicationContext);
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                throw new MvxException(exception.InnerException, "Failed to create {0}: {1}", setupTypes[0].FullName, exception.InnerException.Message);
            }
        }

        private static Type[] TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
