// Stand-in for MvvmCross 4.x (MvvmCross.Binding.BindingContext): the binding calls a binding context owner makes:
// CreateBindingSet, DelayBind, AddBindings (target -> binding text).
using System;
using System.Collections.Generic;

namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget owner)
            where TOwningTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwningTarget, TSource>(owner);
        }

        public static void DelayBind(this IMvxBindingContextOwner owner, Action action)
        {
            ContextOf(owner).DelayBind(action);
        }

        public static void AddBindings(this IMvxBindingContextOwner owner, IDictionary<object, string> bindingMap, object clearKey = null)
        {
            foreach (var pair in bindingMap)
            {
                ContextOf(owner).AddBindings(pair.Key, pair.Value, clearKey);
            }
        }

        internal static IMvxBindingContext ContextOf(IMvxBindingContextOwner owner)
        {
            var context = owner.BindingContext;
            if (context == null)
            {
                throw new InvalidOperationException(owner.GetType().FullName + " has no BindingContext to bind in");
            }

            return context;
        }
    }
}
