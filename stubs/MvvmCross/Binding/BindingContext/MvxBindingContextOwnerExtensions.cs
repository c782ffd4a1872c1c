// Stand-in for MvvmCross 4.x (MvvmCross.Binding.BindingContext): the binding calls a binding context owner makes:
// CreateBindingSet, DelayBind, AddBindings (target -> binding text), ClearBindings, ClearAllBindings.
using System;
using System.Collections.Generic;
using MvvmCross.Binding.Bindings;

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

        public static void AddBindings(this IMvxBindingContextOwner owner, object target, string bindingText, object clearKey = null)
        {
            ContextOf(owner).AddBindings(target, bindingText, clearKey);
        }

        public static void AddBinding(this IMvxBindingContextOwner owner, object target, IMvxUpdateableBinding binding)
        {
            ContextOf(owner).RegisterBinding(target, binding);
        }

        public static void ClearBindings(this IMvxBindingContextOwner owner, object clearKey)
        {
            ContextOf(owner).ClearBindings(clearKey);
        }

        public static void ClearAllBindings(this IMvxBindingContextOwner owner)
        {
            ContextOf(owner).ClearAllBindings();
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
