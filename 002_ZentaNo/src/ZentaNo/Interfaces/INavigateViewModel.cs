/*
 * Navigates to a view model type, which must be an IMvxViewModel.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Interfaces
{
    public interface INavigateViewModel
    {
        void NavigateTo<TViewModel>() where TViewModel : IMvxViewModel;
    }
}
