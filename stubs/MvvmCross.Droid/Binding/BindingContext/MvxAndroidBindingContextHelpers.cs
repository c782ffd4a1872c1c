// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.BindingContext): the binding side of layout inflation. While a
// binding context inflates (BindingInflate), every view the Android inflater makes on this thread is seen through
// LayoutInflater.ViewInflated; its local:MvxBind text is kept and, once the layout is inflated, added as bindings to
// that context. Current() is the context inflating now (innermost), for list views that bind their items with it.
using System;
using System.Collections.Generic;
using Android.Views;
using MvvmCross.Binding.Droid.Binders;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public static class MvxAndroidBindingContextHelpers
    {
        public const string ResAutoNamespace = "http://schemas.android.com/apk/res-auto";

        [ThreadStatic]
        private static List<InflationScope> _scopes;

        static MvxAndroidBindingContextHelpers()
        {
            LayoutInflater.ViewInflated += OnViewInflated;
        }

        public static IMvxAndroidBindingContext Current()
        {
            var scopes = _scopes;
            return scopes == null || scopes.Count == 0 ? null : scopes[scopes.Count - 1].Context;
        }

        internal static View BindingInflate(IMvxAndroidBindingContext context, LayoutInflater inflater, int resourceId,
            ViewGroup viewGroup, bool attachToRoot)
        {
            MvxLayoutInflaterFactory.Install(inflater);
            var scopes = _scopes ?? (_scopes = new List<InflationScope>());
            var scope = new InflationScope(context);
            scopes.Add(scope);
            View view;
            try
            {
                view = inflater.Inflate(resourceId, viewGroup, attachToRoot);
            }
            finally
            {
                scopes.Remove(scope);
            }

            foreach (var pair in scope.Bindings)
            {
                context.AddBindings(pair.Key, pair.Value);
            }

            return view;
        }

        private static void OnViewInflated(object sender, ViewInflatedEventArgs e)
        {
            var scopes = _scopes;
            if (scopes == null || scopes.Count == 0 || e.Attributes == null)
            {
                return;
            }

            var bindingText = e.Attributes.GetAttributeValue(ResAutoNamespace, "MvxBind");
            if (!string.IsNullOrWhiteSpace(bindingText))
            {
                scopes[scopes.Count - 1].Bindings.Add(new KeyValuePair<object, string>(e.View, bindingText));
            }
        }

        private sealed class InflationScope
        {
            public InflationScope(IMvxAndroidBindingContext context)
            {
                Context = context;
            }

            public IMvxAndroidBindingContext Context { get; }

            public List<KeyValuePair<object, string>> Bindings { get; } = new List<KeyValuePair<object, string>>();
        }
    }
}
