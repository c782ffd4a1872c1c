// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.BindingContext): BindingInflate for a binding context owner
// (activity, fragment, popup, view holder) or a binding context: inflates through the Android binding context.
using System;
using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return AndroidContextOf(owner).BindingInflate(resourceId, viewGroup);
        }

        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            return AndroidContextOf(owner).BindingInflate(resourceId, viewGroup, attachToRoot);
        }

        public static View BindingInflate(this IMvxBindingContext bindingContext, int resourceId, ViewGroup viewGroup)
        {
            return AndroidContextOf(bindingContext).BindingInflate(resourceId, viewGroup);
        }

        private static IMvxAndroidBindingContext AndroidContextOf(IMvxBindingContextOwner owner)
        {
            return AndroidContextOf(owner.BindingContext);
        }

        private static IMvxAndroidBindingContext AndroidContextOf(IMvxBindingContext bindingContext)
        {
            var context = bindingContext as IMvxAndroidBindingContext;
            if (context == null)
            {
                throw new InvalidOperationException("Not an Android binding context, cannot inflate with it: " + bindingContext?.GetType().FullName);
            }

            return context;
        }
    }
}
