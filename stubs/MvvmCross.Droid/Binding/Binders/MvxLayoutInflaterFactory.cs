// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Binders): the inflater factory that makes the views whose
// element names the Android inflater cannot place (namespace abbreviations, short names of app and MvvmCross views),
// found with the IMvxViewTypeResolver the setup registered, and made with their (Context, IAttributeSet) constructor.
// Other names go to the factory the inflater had before, then to the inflater itself.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Platform;

namespace MvvmCross.Binding.Droid.Binders
{
    public class MvxLayoutInflaterFactory : Java.Lang.Object, LayoutInflater.IFactory2
    {
        private static readonly IMvxViewTypeResolver _defaultResolver = MvxViewTypeResolver.CreateDefault();
        private readonly LayoutInflater.IFactory2 _previousFactory2;
        private readonly LayoutInflater.IFactory _previousFactory;

        public MvxLayoutInflaterFactory(LayoutInflater.IFactory2 previousFactory2, LayoutInflater.IFactory previousFactory)
        {
            _previousFactory2 = previousFactory2;
            _previousFactory = previousFactory;
        }

        // Puts the factory on an inflater (once).
        public static void Install(LayoutInflater inflater)
        {
            if (inflater == null || inflater.Factory2 is MvxLayoutInflaterFactory)
            {
                return;
            }

            inflater.Factory2 = new MvxLayoutInflaterFactory(inflater.Factory2, inflater.Factory);
        }

        public View OnCreateView(View parent, string name, Context context, IAttributeSet attrs)
        {
            IMvxViewTypeResolver resolver;
            if (!Mvx.TryResolve(out resolver))
            {
                resolver = _defaultResolver;
            }

            var type = resolver.Resolve(name);
            if (type != null)
            {
                return Create(type, context, attrs);
            }

            if (_previousFactory2 != null)
            {
                return _previousFactory2.OnCreateView(parent, name, context, attrs);
            }

            return _previousFactory?.OnCreateView(name, context, attrs);
        }

        public View OnCreateView(string name, Context context, IAttributeSet attrs)
        {
            return OnCreateView(null, name, context, attrs);
        }

        private static View Create(Type type, Context context, IAttributeSet attrs)
        {
            const System.Reflection.BindingFlags instanceMembers =
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var constructor = type.GetConstructor(instanceMembers, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            if (constructor == null)
            {
                throw new InflateException("Error inflating class " + type.FullName + ": it has no (Context, IAttributeSet) constructor");
            }

            try
            {
                return (View)constructor.Invoke(new object[] { context, attrs });
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }
    }
}
