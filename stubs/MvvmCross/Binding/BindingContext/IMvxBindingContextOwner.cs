// Stand-in for MvvmCross 4.x (MvvmCross.Binding.BindingContext): an object (view, popup, view holder) with a binding context.
namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }
}
