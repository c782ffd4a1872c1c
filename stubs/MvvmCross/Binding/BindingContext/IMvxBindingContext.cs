// Stand-in for MvvmCross 4.x (MvvmCross.Binding.BindingContext): a view's bindings and their shared data context.
// Setting DataContext re-evaluates every binding on the new data context and then runs the delayed binds.
// AddBinding and AddBindings (binding text, as in local:MvxBind) create and keep bindings for a target object.
using System;
using MvvmCross.Binding.Bindings;
using MvvmCross.Platform.Core;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext : IMvxDataConsumer
    {
        void DelayBind(Action action);

        IMvxUpdateableBinding AddBinding(object target, MvxBindingDescription description, object clearKey = null);

        void AddBindings(object target, string bindingText, object clearKey = null);

        void ClearAllBindings();
    }
}
