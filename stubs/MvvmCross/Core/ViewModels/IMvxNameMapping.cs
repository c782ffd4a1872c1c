// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): maps a view's class name to its view model's class name.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxNameMapping
    {
        string Map(string inputName);
    }
}
