// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the app start that shows TViewModel (the hint is not used).
namespace MvvmCross.Core.ViewModels
{
    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            ShowViewModel<TViewModel>();
        }
    }
}
