// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Shared.Fragments): a fragment with a view model and a binding context.
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.Views;

namespace MvvmCross.Droid.Shared.Fragments
{
    public interface IMvxFragmentView : IMvxView, IMvxBindingContextOwner
    {
    }
}
