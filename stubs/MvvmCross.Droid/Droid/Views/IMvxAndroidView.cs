// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): an Android view (activity) with a view model, a binding
// context and a layout inflater.
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.Views;

namespace MvvmCross.Droid.Views
{
    public interface IMvxAndroidView : IMvxView, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
    }
}
