// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the empty view model of views that have none (splash screens).
namespace MvvmCross.Core.ViewModels
{
    public class MvxNullViewModel : MvxViewModel
    {
    }
}
