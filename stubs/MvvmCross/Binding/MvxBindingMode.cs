// Stand-in for MvvmCross 4.x (MvvmCross.Binding): which way a binding moves values.
// Default takes the target binding's DefaultMode.
namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }
}
