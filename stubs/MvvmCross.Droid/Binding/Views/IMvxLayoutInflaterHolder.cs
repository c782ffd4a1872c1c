// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Views): something that has a layout inflater (activities, views
// given to a binding context for BindingInflate).
using Android.Views;

namespace MvvmCross.Binding.Droid.Views
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }
}
