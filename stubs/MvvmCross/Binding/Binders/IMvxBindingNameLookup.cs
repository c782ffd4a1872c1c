// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Binders): the target property a binding uses when none is named
// (Bind(button).To(vm => vm.Command) binds the button's default, "Click" on Android).
using System;

namespace MvvmCross.Binding.Binders
{
    public interface IMvxBindingNameLookup
    {
        string DefaultFor(Type type);
    }

    public interface IMvxBindingNameRegistry
    {
        void AddOrOverwrite(Type type, string name);
    }
}
